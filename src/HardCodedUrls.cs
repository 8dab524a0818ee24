namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// This is the static class to define all the hard code Urls, all the hard code urls
    /// will be stored into this place for easy management in the future.
    /// </summary>
    internal static class HardCodedUrls
    {
        /// <summary>
        /// Define the url for querying the packages contain the conditions and remediation.
        /// </summary>
        private const string c_LtsDefaultServerUrl = @"http://support.vendor.example/LTS/Default.aspx";

        /// <summary>
        /// The Url to query the update status.
        /// </summary>
        private const string c_GpsWebServiceServerUrl = @"http://support.vendor.example/fixit/GPSService.svc/GetMATSOfflineServiceInfo";

        /// <summary>
        /// The url to validate the token
        /// </summary>
        private const string c_FicsValidateTokenServerUrl = @"https://fixitcenterws.vendor.example/ficservice/token/ValidateToken";

        /// <summary>
        /// Url to FICS portal.
        /// </summary>
        private const string c_FicsPortalUrl = @"http://support.vendor.example/fixitcenter";

        /// <summary>
        /// The Url to create a support session.
        /// </summary>
        private const string c_SoftLockCreateSessionServerUrl = @"https://fixitcenterws.vendor.example/ficservice/softlock/CreateSession";

        /// <summary>
        /// The Url to update the session status.
        /// </summary>
        private const string c_SoftLockSetSessionStatusServerUrl = @"https://fixitcenterws.vendor.example/ficservice/softlock/SetSessionStatus";

        /// <summary>
        /// The Url to update the support session duration.
        /// </summary>
        private const string c_ExtendValidDurationServerUrl = @"https://fixitcenterws.vendor.example/ficservice/token/ExtendValidDuration";

        /// <summary>
        /// The download page for .Net framework 2.x x86.
        /// </summary>
        private const string c_DotNetFramework2_X86 = @"http://go.vendor.example/fwlink/?LinkId=263570";

        /// <summary>
        /// The download page for .Net framework 2.x x64.
        /// </summary>
        private const string c_DotNetFramework2_X64 = @"http://go.vendor.example/fwlink/?LinkId=263570";

        /// <summary>
        /// Get the url for querying the packages.
        /// </summary>
        public static string GetLtsDefaultServerUrl()
        {
            // Each getter returns its constant unchanged, so callers get one fixed address per
            // service.
            return c_LtsDefaultServerUrl;
        }

        /// <summary>
        /// Get the url to query the update STATUS
        /// </summary>
        public static string GetGpsWebServiceServerUrl()
        {
            return c_GpsWebServiceServerUrl;
        }

        /// <summary>
        /// Returns the address used to validate a token.
        /// </summary>
        public static string GetFicsValidateTokenServerUrl()
        {
            return c_FicsValidateTokenServerUrl;
        }

        /// <summary>
        /// Get the FICS portal path.
        /// </summary>
        public static string GetFicsPortalUrl()
        {
            return c_FicsPortalUrl;
        }

        /// <summary>
        /// Url to create a support session.
        /// </summary>
        public static string GetSoftLockCreateSessionServerUrl()
        {
            return c_SoftLockCreateSessionServerUrl;
        }

        /// <summary>
        /// Url to update the session status.
        /// </summary>
        public static string GetSoftLockSetSessionStatusServerUrl()
        {
            return c_SoftLockSetSessionStatusServerUrl;
        }

        /// <summary>
        /// The url to update the valid time.
        /// </summary>
        public static string GetExtendValidDurationServerUrl()
        {
            return c_ExtendValidDurationServerUrl;
        }

        /// <summary>
        /// Get the url for the .Net framework 2.x x86.
        /// </summary>
        public static string GetDotNetFramework2X86Url()
        {
            // The x86 and x64 download constants hold the same address, so both getters return
            // equal strings.
            return c_DotNetFramework2_X86;
        }

        /// <summary>
        /// Get the url for the .Net framework 2.x x64.
        /// </summary>
        public static string GetDotNetFramework2X64Url()
        {
            return c_DotNetFramework2_X64;
        }
    }
}
