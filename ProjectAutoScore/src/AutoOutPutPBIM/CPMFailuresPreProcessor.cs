/*
 * Handles the failures Revit reports while a transaction commits. Errors that offer a resolution
 * are resolved and the commit goes ahead. The first error without one rolls the transaction back,
 * after its description and an error flag are stored for the caller. Warnings are deleted, so they
 * never reach the user.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace AutoOutPutPBIM
{
    class CPMFailuresPreProcessor : IFailuresPreprocessor
    {
        string _failureMessage;
        bool _hasError;
        Autodesk.Revit.DB.Document m_ReviteDoc;
        public string FailureMessage
        {
            get { return _failureMessage; }
            set { _failureMessage = value; }
        }

        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }
        public void SetRevitDoc(Autodesk.Revit.DB.Document reviteDoc)
        {
            this.m_ReviteDoc = reviteDoc;            
        }
        /// <summary>
        /// Returns Continue when only warnings appear and ProceedWithCommit once any error was
        /// resolved. Returning early on an unresolvable error leaves later messages in the list
        /// unprocessed.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> fmas = failuresAccessor.GetFailureMessages();
            FailureProcessingResult fpr = FailureProcessingResult.Continue;
            foreach (FailureMessageAccessor fma in fmas)
            {
                if (fma.GetSeverity() == FailureSeverity.Error)
                {
                    if (fma.HasResolutions())
                    {
                        failuresAccessor.ResolveFailure(fma);
                        // A later unresolvable error still overrides this value, because that
                        // branch returns immediately.
                        fpr = FailureProcessingResult.ProceedWithCommit;                        
                    }
                    else
                    {
                        // Only the first unresolvable error is kept, so FailureMessage holds a
                        // single description.
                        this._failureMessage = fma.GetDescriptionText();
                        this._hasError = true;
                        return FailureProcessingResult.ProceedWithRollBack;
                    }
                }

                if (fma.GetSeverity() == FailureSeverity.Warning)
                {
                    failuresAccessor.DeleteWarning(fma);
                }
            }
            return fpr;
        }



    }
}
