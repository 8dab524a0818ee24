/*
 * Reads a diagnostic result XML file and turns its package entries and root-cause entries into
 * DataTables or model lists. There are two routes. The ToDataTable methods each load the given
 * file themselves and return a new table. Init or LoadXml parses the file once, and GetElement
 * stores three node lists in static fields that AnalysisPackage, AnalysisRootCause and
 * AnalysisStartTime then read, so Init or LoadXml must run before those three. Both routes take
 * fields by child position rather than by element name, and both skip one fixed package id and one
 * fixed root-cause id.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The static node lists are shared by every caller and are replaced each time a file is
    /// loaded.
    /// </summary>
    public class Analysis
    {
        /// <summary>
        /// Holds every PackageInformation element under the first Header element, or null until
        /// GetElement has run.
        /// </summary>
        public static XmlNodeList PackageNodelist = null;
        /// <summary>
        /// Holds every Data element under the first Header element, and AnalysisStartTime searches
        /// it for the one whose id is Time.
        /// </summary>
        public static XmlNodeList DateTimeNodelist = null;
        /// <summary>
        /// Holds the RootCause elements reached through Problem/RootCauseInformation under the
        /// first Package element.
        /// </summary>
        public static XmlNodeList RootCauseNodelist = null;
        
        /// <summary>
        /// Lets DataSet.ReadXml infer the tables and columns from the file, so the shape of the
        /// result depends only on the XML.
        /// </summary>
        public static DataSet AnalysisXMLToDataSet(string file)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(file);
            return ds;
        }

        /// <summary>
        /// Loads the file on its own and does not touch the static lists, so it works without Init.
        /// </summary>
        public static DataTable AnalysisPackageInformationToDataTable(string file)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("ID", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Name", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Version", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Publisher", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Description", Type.GetType("System.String")));

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            doc.XmlResolver = null;
            doc.Load(file);
            // Only the first Header element is used, and GetElementsByTagName searches all of its
            // descendants, not just its direct children.
            XmlElement root = (XmlElement)(doc.GetElementsByTagName("Header"))[0];
            XmlNodeList packageNodelist = root.GetElementsByTagName("PackageInformation");
            if (packageNodelist.Count > 0)
            {
                foreach (XmlNode node in packageNodelist)
                {
                    string id = node.Attributes["id"].Value;
                    // Entries with this id get no row, so a file that holds only that package
                    // gives an empty table with the five columns.
                    if (id != "4647F7F8-BF3E-4D4E-AD7E-2EF372A573D7")
                    {
                        string name = node.Attributes["name"].Value;
                        // Version, publisher and description are the first, second and third child
                        // nodes, so a reordered or extra leading child moves every value one
                        // place.
                        string version = node.ChildNodes[0].InnerText;
                        string publisher = node.ChildNodes[1].InnerText;
                        string description = node.ChildNodes[2].InnerText;

                        DataRow dr = dt.NewRow();
                        dr["ID"] = id;
                        dr["Name"] = name;
                        dr["Version"] = version;
                        dr["Publisher"] = publisher;
                        dr["Description"] = description;

                        dt.Rows.Add(dr);
                    }
                }
            }

            return dt;
        }

        public static DataTable AnalysisRootCauseInformationToDataTable(string file)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("ID", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Name", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Description", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Status", Type.GetType("System.String")));

            dt.Columns.Add(new DataColumn("ResolutionID", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("ResolutionName", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("ResolutionDescription", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("ResolutionStatus", Type.GetType("System.String")));

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            // The path is relative to the first Package element, so only RootCause elements nested
            // exactly as Problem, then RootCauseInformation, then RootCause are found.
            XmlElement root = (XmlElement)(doc.GetElementsByTagName("Package"))[0];
            XmlNodeList rootCauseNodelist = root.SelectNodes("Problem/RootCauseInformation/RootCause");
            if (rootCauseNodelist.Count > 0)
            {
                foreach (XmlNode node in rootCauseNodelist)
                {
                    string id = node.Attributes["id"].Value;


                    // This root-cause id is left out of the table, while every other id gets one
                    // row.
                    if (id != "RC_MoreOption/DefaultInstanceId")
                    {
                        string name = node.Attributes["name"].Value;
                        string description = node.ChildNodes[0].InnerText;
                        string status = node.ChildNodes[1].InnerText;

                        // The third child of a RootCause must contain a Resolution element, and
                        // its id, name and first two child texts fill the four Resolution columns.
                        string resolutionID = node.ChildNodes[2].SelectSingleNode("Resolution").Attributes["id"].Value;
                        string resolutionName = node.ChildNodes[2].SelectSingleNode("Resolution").Attributes["name"].Value;
                        string resolutionDescription = node.ChildNodes[2].SelectSingleNode("Resolution").ChildNodes[0].InnerText;
                        string resolutionStatus = node.ChildNodes[2].SelectSingleNode("Resolution").ChildNodes[1].InnerText;

                        DataRow dr = dt.NewRow();
                        dr["ID"] = id;
                        dr["Name"] = name;
                        dr["Description"] = description;
                        dr["Status"] = status;
                        dr["ResolutionID"] = resolutionID;
                        dr["ResolutionName"] = resolutionName;
                        dr["ResolutionDescription"] = resolutionDescription;
                        dr["ResolutionStatus"] = resolutionStatus;
                        dt.Rows.Add(dr);
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Returns the text of the first Data element whose id is Time, or an empty string if there
        /// is none.
        /// </summary>
        public static string AnalysisStartTime()
        {
            string startTime = "";
            if (DateTimeNodelist.Count > 0)
            {
                foreach (XmlNode node in DateTimeNodelist)
                {
                    string id = node.Attributes["id"].Value;
                    if (id == "Time")
                    {
                        startTime = node.InnerText;
                        break;
                    }
                }
            }

            return startTime;
        }

        public static void Init(string filePath)
        {
            LoadXml(filePath);
        }

        /// <summary>
        /// Builds one XmlPackageModel from each cached PackageInformation node, using the same skip
        /// rule and child positions as the DataTable version.
        /// </summary>
        public static List<XmlPackageModel> AnalysisPackage()
        {
            List<XmlPackageModel> modelList = new List<XmlPackageModel>();
            if (PackageNodelist.Count > 0)
            {
                foreach (XmlNode node in PackageNodelist)
                {
                    string id = node.Attributes["id"].Value;
                    if (id != "4647F7F8-BF3E-4D4E-AD7E-2EF372A573D7")
                    {
                        XmlPackageModel model = new XmlPackageModel();
                        model.Id = id;
                        model.Name = node.Attributes["name"].Value.ToString();
                        model.Version = node.ChildNodes[0].InnerText.ToString();
                        model.Publisher = node.ChildNodes[1].InnerText.ToString();
                        model.Description = node.ChildNodes[2].InnerText.ToString();

                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// Builds one XmlRootCauseModel from each cached RootCause node. It reads the same
        /// attributes and child positions as AnalysisRootCauseInformationToDataTable.
        /// </summary>
        public static List<XmlRootCauseModel> AnalysisRootCause()
        {
            List<XmlRootCauseModel> modelList = new List<XmlRootCauseModel>();
            if (RootCauseNodelist.Count > 0)
            {
                foreach (XmlNode node in RootCauseNodelist)
                {
                    string id = node.Attributes["id"].Value.ToString();
                    if (id != "RC_MoreOption/DefaultInstanceId")
                    {
                        XmlRootCauseModel model = new XmlRootCauseModel();
                        model.Id = id;
                        model.Name = node.Attributes["name"].Value.ToString();
                        model.Description = node.ChildNodes[0].InnerText.ToString();
                        model.Status = node.ChildNodes[1].InnerText.ToString();

                        model.ResolutionID = node.ChildNodes[2].SelectSingleNode("Resolution").Attributes["id"].Value.ToString();
                        model.ResolutionName = node.ChildNodes[2].SelectSingleNode("Resolution").Attributes["name"].Value.ToString();
                        model.ResolutionDescription = node.ChildNodes[2].SelectSingleNode("Resolution").ChildNodes[0].InnerText.ToString();
                        model.ResolutionStatus = node.ChildNodes[2].SelectSingleNode("Resolution").ChildNodes[1].InnerText.ToString();

                        modelList.Add(model);
                    }
                }
            }

            return modelList;
        }

        public static void LoadXml(string xmlFilePath)
        {
            // FileShare.ReadWrite lets the file be opened even while another process has it open
            // for writing, and the text is read as UTF-8.
            using (System.IO.FileStream fs = new System.IO.FileStream(xmlFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(sr);
                // The node lists are taken while the stream is open, but they hold the parsed
                // document in memory, so they stay usable after the streams are closed.
                GetElement(xmldoc);
            }
        }

        /// <summary>
        /// Overwrites all three static lists in one call, so the results of the previous load are
        /// lost.
        /// </summary>
        public static void GetElement(XmlDocument xmlDoc)
        {
            XmlElement root = (XmlElement)(xmlDoc.GetElementsByTagName("Header"))[0];
            PackageNodelist = root.GetElementsByTagName("PackageInformation");

            DateTimeNodelist = root.GetElementsByTagName("Data");


            XmlElement root_rootCauseInfo = (XmlElement)(xmlDoc.GetElementsByTagName("Package"))[0];
            RootCauseNodelist = root_rootCauseInfo.SelectNodes("Problem/RootCauseInformation/RootCause");
        }

    }
}
