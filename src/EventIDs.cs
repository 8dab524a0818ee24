namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The events that InitProcess sends to the session logger.
    /// </summary>
    internal enum EventIDs
    {
        /// <summary>
        /// The wizard has started.
        /// </summary>
        MATS_Wiz_WizardStarts,

        /// <summary>
        /// The id of a package in the report.
        /// </summary>
        MATS_Wiz_PackageID,

        /// <summary>
        /// The description of a package in the report.
        /// </summary>
        MATS_Wiz_PackageDescription,

        /// <summary>
        /// A root cause that was detected.
        /// </summary>
        MATS_Wiz_ROOTCAUSES_DETECTED,

        /// <summary>
        /// A root cause that was resolved.
        /// </summary>
        MATS_Wiz_ROOTCAUSES_RESOLVED,

        /// <summary>
        /// The time of the diagnosis.
        /// </summary>
        MATS_Wiz_DiagnoseTime,

        /// <summary>
        /// The wizard has completed.
        /// </summary>
        MATS_Wiz_Completed
    }
}
