// Stands in the designer settings class of the ESDUSQLBridge web reference: the bridge's URL comes from the site's settings.
namespace Request.Properties
{
    internal sealed class Settings
    {
        public static readonly Settings Default = new Settings();

        public string Request_ESDUSQLBridge_ESDUSQLBridgeService
        {
            get { return ClassComponents.SettingsTool.GetSetting("ESDUSQLBridgeUrl"); }
        }
    }
}
