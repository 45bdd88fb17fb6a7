// Stand-in for Autodesk Revit API (RevitAPI): transactions and groups that commit or undo the document's changes, and failure processing at commit.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    public enum FailureSeverity { None, Warning, Error, DocumentCorruption }

    public enum FailureProcessingResult { Continue, ProceedWithCommit, WaitForUserInput, ProceedWithRollBack }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public class FailureHandlingOptions
    {
        private IFailuresPreprocessor preprocessor;
        private bool clearAfterRollback;
        internal FailureHandlingOptions() { }
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor failuresPreprocessor) { preprocessor = failuresPreprocessor; return this; }
        public IFailuresPreprocessor GetFailuresPreprocessor() { return preprocessor; }
        public FailureHandlingOptions SetClearAfterRollback(bool clear) { clearAfterRollback = clear; return this; }
        public bool GetClearAfterRollback() { return clearAfterRollback; }
    }

    /// <summary>One warning or error posted during a transaction.</summary>
    public class FailureMessageAccessor
    {
        private readonly string description; private readonly FailureSeverity severity; private readonly bool hasResolutions;
        private readonly List<ElementId> failing;
        internal bool Resolved, Deleted;

        internal FailureMessageAccessor(string description, FailureSeverity severity, bool hasResolutions, IEnumerable<ElementId> failing)
        {
            this.description = description; this.severity = severity; this.hasResolutions = hasResolutions; this.failing = failing.ToList();
        }

        public string GetDescriptionText() { return description; }
        public FailureSeverity GetSeverity() { return severity; }
        public bool HasResolutions() { return hasResolutions; }
        public ICollection<ElementId> GetFailingElementIds() { return failing.ToList(); }
    }

    /// <summary>The failures of the transaction being committed, as handed to a preprocessor or the FailuresProcessing event.</summary>
    public class FailuresAccessor
    {
        private readonly Document document; private readonly List<FailureMessageAccessor> messages; private readonly string transactionName;

        internal FailuresAccessor(Document document, List<FailureMessageAccessor> messages, string transactionName)
        {
            this.document = document; this.messages = messages; this.transactionName = transactionName;
        }

        private IEnumerable<FailureMessageAccessor> Open { get { return messages.Where(m => !m.Resolved && !m.Deleted); } }
        internal bool HasUnresolvedErrors { get { return Open.Any(m => m.GetSeverity() >= FailureSeverity.Error); } }

        public Document GetDocument() { return document; }
        public string GetTransactionName() { return transactionName; }
        public IList<FailureMessageAccessor> GetFailureMessages() { return Open.ToList(); }
        public FailureSeverity GetSeverity() { return Open.Select(m => m.GetSeverity()).DefaultIfEmpty(FailureSeverity.None).Max(); }

        public void ResolveFailure(FailureMessageAccessor failure)
        {
            if (!failure.HasResolutions()) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The failure has no resolution.");
            failure.Resolved = true;
        }

        public void ResolveFailures(IList<FailureMessageAccessor> failures) { foreach (var f in failures) ResolveFailure(f); }

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning) throw new Autodesk.Revit.Exceptions.ArgumentException("Only warnings can be deleted.");
            failure.Deleted = true;
        }

        public void DeleteAllWarnings() { foreach (var m in Open.Where(m => m.GetSeverity() == FailureSeverity.Warning).ToList()) m.Deleted = true; }
    }

    /// <summary>A unit of change: Commit keeps what was done since Start, RollBack undoes it.</summary>
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private string name;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions failureOptions = new FailureHandlingOptions();
        internal readonly List<Action> Undo = new List<Action>();
        internal readonly List<FailureMessageAccessor> Failures = new List<FailureMessageAccessor>();

        public Transaction(Document document) : this(document, null) { }
        public Transaction(Document document, string name) { this.document = document; this.name = name; }

        public bool IsValidObject { get { return document.IsValidObject; } }
        public string GetName() { return name; }
        public void SetName(string name) { this.name = name; }
        public TransactionStatus GetStatus() { return status; }
        public bool HasStarted() { return status != TransactionStatus.Uninitialized; }
        public bool HasEnded() { return status == TransactionStatus.Committed || status == TransactionStatus.RolledBack; }
        public FailureHandlingOptions GetFailureHandlingOptions() { return failureOptions; }
        public void SetFailureHandlingOptions(FailureHandlingOptions options) { failureOptions = options; }

        public TransactionStatus Start(string name) { this.name = name; return Start(); }

        public TransactionStatus Start()
        {
            if (status != TransactionStatus.Uninitialized) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has already been started.");
            if (string.IsNullOrEmpty(name)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has no name.");
            if (document.OpenTransaction != null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Another transaction is already open in the document.");
            if (!document.IsValidObject) throw new Autodesk.Revit.Exceptions.InvalidObjectException("The document is closed.");
            document.OpenTransaction = this;
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            CheckStarted();
            if (Failures.Count > 0)
            {
                var accessor = new FailuresAccessor(document, Failures, name);
                FailureProcessingResult result = FailureProcessingResult.Continue;
                if (failureOptions.GetFailuresPreprocessor() != null) result = failureOptions.GetFailuresPreprocessor().PreprocessFailures(accessor);
                if (result != FailureProcessingResult.ProceedWithRollBack)
                {
                    var args = new FailuresProcessingEventArgs(accessor);
                    document.Application.RaiseFailuresProcessing(document, args);
                    if (args.GetProcessingResult() == FailureProcessingResult.ProceedWithRollBack) result = FailureProcessingResult.ProceedWithRollBack;
                }
                // Nobody is there to answer an error the handlers left open, so such a transaction is undone.
                if (result == FailureProcessingResult.ProceedWithRollBack || accessor.HasUnresolvedErrors) return RollBack();
            }
            document.OpenTransaction = null;
            TransactionGroup group = document.OpenGroup;
            if (group != null) group.Undo.AddRange(Undo);
            Undo.Clear();
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            CheckStarted();
            for (int i = Undo.Count - 1; i >= 0; i--) Undo[i]();
            Undo.Clear();
            document.OpenTransaction = null;
            return status = TransactionStatus.RolledBack;
        }

        private void CheckStarted()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started or has already ended.");
        }

        /// <summary>An open transaction is rolled back when disposed.</summary>
        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }

    /// <summary>Groups transactions: Commit/Assimilate keeps them, RollBack undoes every one committed inside it.</summary>
    public class TransactionGroup : IDisposable
    {
        private readonly Document document;
        private string name;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        internal readonly List<Action> Undo = new List<Action>();

        public TransactionGroup(Document document) : this(document, null) { }
        public TransactionGroup(Document document, string name) { this.document = document; this.name = name; }

        public bool IsValidObject { get { return document.IsValidObject; } }
        public string GetName() { return name; }
        public void SetName(string name) { this.name = name; }
        public TransactionStatus GetStatus() { return status; }
        public bool HasStarted() { return status != TransactionStatus.Uninitialized; }
        public bool HasEnded() { return status == TransactionStatus.Committed || status == TransactionStatus.RolledBack; }

        public TransactionStatus Start(string name) { this.name = name; return Start(); }

        public TransactionStatus Start()
        {
            if (status != TransactionStatus.Uninitialized) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The group has already been started.");
            if (document.OpenTransaction != null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction is open in the document.");
            document.Groups.Push(this);
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() { return End(); }
        public TransactionStatus Assimilate() { return End(); }

        private TransactionStatus End()
        {
            Pop();
            TransactionGroup outer = document.OpenGroup;
            if (outer != null) outer.Undo.AddRange(Undo);
            Undo.Clear();
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            Pop();
            for (int i = Undo.Count - 1; i >= 0; i--) Undo[i]();
            Undo.Clear();
            return status = TransactionStatus.RolledBack;
        }

        private void Pop()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The group has not been started or has already ended.");
            if (document.OpenTransaction != null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction inside the group is still open.");
            if (document.OpenGroup != this) throw new Autodesk.Revit.Exceptions.InvalidOperationException("An inner group is still open.");
            document.Groups.Pop();
        }

        public void Dispose()
        {
            if (status == TransactionStatus.Started && document.OpenTransaction == null && document.OpenGroup == this) RollBack();
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : EventArgs
    {
        private readonly FailuresAccessor accessor;
        private FailureProcessingResult result = FailureProcessingResult.Continue;
        internal FailuresProcessingEventArgs(FailuresAccessor accessor) { this.accessor = accessor; }
        public FailuresAccessor GetFailuresAccessor() { return accessor; }
        public void SetProcessingResult(FailureProcessingResult result) { this.result = result; }
        public FailureProcessingResult GetProcessingResult() { return result; }
    }
}
