/*
 * Holds one root-cause entry and the one Resolution element found inside it.
 * Analysis.AnalysisRootCause fills it through the setters, and InitProcess logs its Id and chooses
 * which events to log from Status.
 */
namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    public class XmlRootCauseModel
    {
        //RootCauseInformation
        private string _id;
        private string _name;
        private string _description;
        /// <summary>
        /// InitProcess compares this value in lowercase against fixed, detected and not fixed, and
        /// any other value leads to no log entry.
        /// </summary>
        private string _status;

        /// <summary>
        /// The four resolution fields come from the Resolution element in the third child of the
        /// RootCause node, not from the RootCause node itself.
        /// </summary>
        private string _resolutionID;
        private string _resolutionName;
        private string _resolutionDescription;
        private string _resolutionStatus;

        #region Entry

        public XmlRootCauseModel()
        {
        }

        /// <summary>
        /// Copies the eight arguments in the order given, with no checks, while Analysis instead
        /// uses the parameterless constructor and setters.
        /// </summary>
        public XmlRootCauseModel(
            string id,
            string name,
            string description,
            string status,

            string resolutionid,
            string resolutionname,
            string resolutiondescription,
            string resolutionstatus)
        {
            this._id = id;
            this._name = name;
            this._description = description;
            this._status = status;

            this._resolutionID = resolutionid;
            this._resolutionName = resolutionname;
            this._resolutionDescription = resolutiondescription;
            this._resolutionStatus = resolutionstatus;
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
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }
        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        public string ResolutionID
        {
            get { return this._resolutionID; }
            set { this._resolutionID = value; }
        }
        public string ResolutionName
        {
            get { return this._resolutionName; }
            set { this._resolutionName = value; }
        }
        public string ResolutionDescription
        {
            get { return this._resolutionDescription; }
            set { this._resolutionDescription = value; }
        }
        public string ResolutionStatus
        {
            get { return this._resolutionStatus; }
            set { this._resolutionStatus = value; }
        }

        #endregion Public Properties
    }
}
