/*
 * Registers a two-level scheme of named component types with PMOutPutInterface.InsertComTypeInfo.
 * Big types use level flag 0 and sub types use level flag 1. Big types receive codes in steps of
 * 1,000,000. Each ComTypeInfo then numbers its own sub types one by one upward from its big-type
 * code, so sub types under 2,000,000 get 2,000,001, 2,000,002 and so on. The first TryRegBComType
 * call registers four fixed names before anything else. TryRegComType works only after its
 * big-type name has been registered.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Text;

using VeldeVo.Common.RevitClass;
using VeldeVo.MainModel.RevitControlService;

namespace PmOutPutEnt3d
{
    public class RevitComTypeOpr
    {
        protected class ComTypeInfo
        {
            protected int m_iBComType;
            public int BComType
            {
                get 
                { 
                    return m_iBComType; 
                }
                set 
                { 
                    // Setting the big-type code also resets the sub-type counter to it, so the
                    // first sub type gets the code plus one.
                    m_iBComType = value; 
                    m_iComType = m_iBComType; 
                }
            }

            protected int m_iComType;
            protected Dictionary<string, int> m_ComTypeMap = new Dictionary<string, int>();
            public virtual bool TryRegComType(string sName, ref int iComType)
            {
                iComType = 0;
                // A name seen before returns its stored code without registering it again.
                if (m_ComTypeMap.TryGetValue(sName, out iComType))
                    return true;

                m_iComType++;

                StringBuilder bName = new StringBuilder(sName);
                PMOutPutInterface.InsertComTypeInfo(bName, 1, m_iComType);
                m_ComTypeMap[sName] = m_iComType;
                iComType = m_iComType;
                return true;
            }
        }

        protected int m_iBComType;
        protected Dictionary<string, ComTypeInfo> m_BComTypeMap = new Dictionary<string, ComTypeInfo>();	
        private bool hasRegComBcomType = false;
        public virtual bool TryRegBComType(Autodesk.Revit.DB.ElementId eleId, string sName)
        {
            if (!hasRegComBcomType)
            {
                // Runs once per instance. Starting from 0, the four fixed names get 1,000,000 to
                // 4,000,000, so the first other name gets 5,000,000.
                m_iBComType += 1000000;
                TryRegComBComType("结构框架", m_iBComType);
                m_iBComType += 1000000;
                TryRegComBComType("结构柱", m_iBComType);
                m_iBComType += 1000000;
                TryRegComBComType("墙", m_iBComType);
                m_iBComType += 1000000;
                TryRegComBComType("楼板", m_iBComType);
                hasRegComBcomType = true;
            }

            ComTypeInfo comInfo = null;
            // A name already registered returns true and keeps its existing code.
            if (m_BComTypeMap.TryGetValue(sName, out comInfo))
                return true;

            m_iBComType += 1000000;
            comInfo = new ComTypeInfo();
            comInfo.BComType = m_iBComType;

            StringBuilder bName = new StringBuilder(sName);
            PMOutPutInterface.InsertComTypeInfo(bName, 0, m_iBComType);
            m_BComTypeMap[sName] = comInfo;

            return true;
        }

        /// <summary>
        /// The parameter hides the field of the same name, so this call does not advance the class
        /// counter. Registering an existing name again replaces its ComTypeInfo and restarts its
        /// sub-type numbering.
        /// </summary>
        public virtual bool TryRegComBComType(string sName,int m_iBComType)
        {
            ComTypeInfo comInfo = new ComTypeInfo();
            comInfo.BComType = m_iBComType;

            StringBuilder bName = new StringBuilder(sName);
            PMOutPutInterface.InsertComTypeInfo(bName, 0, m_iBComType);
            m_BComTypeMap[sName] = comInfo;

            return true;
        }

        public virtual bool TryRegComType(Autodesk.Revit.DB.ElementId eleId, string sBName, string sName, ref int iComType)
        {
            ComTypeInfo comInfo = null;
            // Returns false when the big-type name was never registered, and leaves iComType
            // unchanged.
            if (!m_BComTypeMap.TryGetValue(sBName, out comInfo))
                return false;

            return comInfo.TryRegComType(sName, ref iComType);
        }
    }
}
