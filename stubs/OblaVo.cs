// Stand-ins for the application's licence and sign-in services, which are not part of the reporting library.
using System.Threading;

namespace OblaVo.Bacchus.BusinessObjects.Security
{
    public enum BooleanKeyType
    {
        Incidents
    }

    /// <summary>Stand-in for the licence service: no licence can be had here, so no feature is ever enabled</summary>
    public class LicenceDisplayInfo
    {
        public static LicenceDisplayInfo GetLicenceDisplayInfo()
        {
            return new LicenceDisplayInfo();
        }

        public bool IsFeatureEnabled(BooleanKeyType key)
        {
            return false;
        }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.Common
{
    /// <summary>Stand-in for sign-in: the signed-in user is the current thread's principal</summary>
    public static class IdentityUtils
    {
        public static string GetCurrentUserFullName()
        {
            return Thread.CurrentPrincipal.Identity.Name;
        }
    }
}
