/*
 * Serves strings from the ReportingResources resource set in this assembly through a single static
 * lookup. The shared ResourceManager is created the first time it is needed.
 */
using System.Reflection;
using System.Resources;

namespace OblaVo.Bacchus.Common.Reporting
{
    public class SimpleReports
    {
        static private ResourceManager Resources
        {
            get
            {
                if (mResources == null)
                {
                    mResources = new ResourceManager("OblaVo.Bacchus.Common.Reporting.ReportingResources", 
                        Assembly.GetExecutingAssembly());
                }

                return mResources;
            }
        }

        static public string GetResourceString(string name)
        {
            // Returns whatever ResourceManager.GetString gives for this name under the current UI
            // culture.
            return Resources.GetString(name);
        }

        #region Fields

        static private ResourceManager mResources = null;

        #endregion
    }
}
