namespace RDE300i_ConfigMgr.Configurations
{
    /// <summary>
    /// Recommended setting of one option for each application.
    /// </summary>
    public class RDE300iAppDefaults
    {
        public string soiling;
        public string irradiance;
        public string iv;

        public RDE300iAppDefaults(string soiling, string irradiance, string iv)
        {
            this.soiling = soiling;
            this.irradiance = irradiance;
            this.iv = iv;
        }
    }
}
