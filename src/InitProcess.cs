/*
 * Passes wizard and diagnostic events to LoggerHelper under event ids from EventIDs. It also turns
 * the package and root-cause lists parsed by Analysis into log entries. XmlProcess reads the lists
 * from Analysis's cached node lists, so Analysis.Init or Analysis.LoadXml must run on the result
 * file first. The two static lists keep the last parsed results between GetXmlInfo and
 * SendXmlInfo.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    public class InitProcess
    {
        /// <summary>
        /// These are set by GetXmlInfo and read by SendXmlInfo, and they are shared across all
        /// callers of this class.
        /// </summary>
        public static List<XmlPackageModel> xmlPackageModelList;
        public static List<XmlRootCauseModel> xmlRootCauseModelList;

        public static void Init(string sessionID)
        {
            // The session id is passed straight to LoggerHelper.Init.
            LoggerHelper.Init(sessionID);
        }

        public static void Submit()
        {
            // Hands control to LoggerHelper.Submit with no arguments.
            LoggerHelper.Submit();
        }

        /// <summary>
        /// LogPackageID.
        /// </summary>
        /// <param name="packageIDValue">Package ID.</param>
        public static void LogPackageID(string packageIDValue)
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_PackageID, packageIDValue);
        }

        /// <summary>
        /// LogPackageDescription.
        /// </summary>
        /// <param name="packageDescription">Description.</param>
        public static void LogPackageDescription(string packageDescription)
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_PackageDescription, packageDescription);
        }

        /// <summary>
        /// LogRootCausesDetected.
        /// </summary>
        /// <param name="values">Values.</param>
        public static void LogRootCausesDetected(string values)
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_ROOTCAUSES_DETECTED, values);
        }

        /// <summary>
        /// LogRootCausesResolved.
        /// </summary>
        /// <param name="values">Values.</param>
        public static void LogRootCausesResolved(string values)
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_ROOTCAUSES_RESOLVED, values);
        }

        /// <summary>
        /// LogWizardStart.
        /// </summary>
        public static void LogWizardStart()
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_WizardStarts);
        }

        /// <summary>
        /// LogWizardCompleted
        /// </summary>
        public static void LogWizardCompleted()
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_Completed);
        }

        /// <summary>
        /// LogDiagnoseTime.
        /// </summary>
        /// <param name="values">Values.</param>
        public static void LogDiagnoseTime(string values)
        {
            LoggerHelper.Log(EventIDs.MATS_Wiz_DiagnoseTime, values);
        }

        /// <summary>
        /// XmlProcess
        /// </summary>
        /// <param name="filePath">filePath</param>
        public static void XmlProcess(string filePath)
        {
            // Reading must come before sending, because SendXmlInfo enumerates the lists that
            // GetXmlInfo assigns.
            GetXmlInfo(filePath);//read xml
            SendXmlInfo();//send log
        }

        /// <summary>
        /// GetXmlInfo
        /// </summary>
        /// <param name="filePath">filePath</param>
        public static void GetXmlInfo(string filePath)
        {
            // The lists come from Analysis's static node lists, not from the file named by the
            // filePath argument.
            xmlPackageModelList = Analysis.AnalysisPackage();
            xmlRootCauseModelList = Analysis.AnalysisRootCause();
        }

        /// <summary>
        /// SendXmlInfo
        /// </summary>
        public static void SendXmlInfo()
        {
            SendListPackageLog(xmlPackageModelList);
            SendListRootCauseLog(xmlRootCauseModelList);
        }

        /// <summary>
        /// SendListPackageLog
        /// </summary>
        /// <param name="modelList">List</param>
        public static void SendListPackageLog(List<XmlPackageModel> modelList)
        {
            // Each package logs two events, its id and then its description, in list order.
            foreach (XmlPackageModel model in modelList)
            {
                LogPackageID(model.Id);
                LogPackageDescription(model.Description);
            }
        }

        /// <summary>
        /// SendListRootCauseLog
        /// </summary>
        /// <param name="modelList">List</param>
        public static void SendListRootCauseLog(List<XmlRootCauseModel> modelList)
        {
            foreach (XmlRootCauseModel model in modelList)
            {
                // Status is lowercased before comparing, so "Fixed" matches "fixed". A fixed cause
                // logs both detected and resolved with its id. Detected and not fixed log detected
                // only, and any other status logs nothing.
                if (model.Status.ToLower() == "fixed")
                {
                    LogRootCausesDetected(model.Id);
                    LogRootCausesResolved(model.Id);
                }
                else if (model.Status.ToLower() == "detected")
                {
                    LogRootCausesDetected(model.Id);
                }
                else if (model.Status.ToLower() == "not fixed")
                {
                    LogRootCausesDetected(model.Id);
                }
            }
        }
    }
}
