/*
 * Holds one package entry with an id, name, version, publisher and description.
 * Analysis.AnalysisPackage fills it through the property setters, and InitProcess reads only Id
 * and Description for logging.
 */
using System;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    public class XmlPackageModel
    {
        //packageinfo
        private string _id;
        private string _name;
        private string _version;
        private string _publisher;
        private string _description;

        #region Entry

        /// <summary>
        /// Analysis uses this constructor and then sets each property.
        /// </summary>
        public XmlPackageModel()
        {
        }

        /// <summary>
        /// Stores each argument as given, with no checks, so null or empty values pass through
        /// unchanged.
        /// </summary>
        public XmlPackageModel(
            string id,
            string name,
            string version,
            string publisher,
            string description)
        {
            this._id = id;
            this._name = name;
            this._version = version;
            this._publisher = publisher;
            this._description = description;
        }

        #endregion Entry

        #region Public Properties

        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }
        public string Version
        {
            get { return this._version; }
            set { this._version = value; }
        }
        public string Publisher
        {
            get { return this._publisher; }
            set { this._publisher = value; }
        }
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        #endregion Public Properties
    }
}
