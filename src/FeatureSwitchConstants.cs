/*
 * String keys for feature switches and switch providers. The values do not always match the
 * constant names or share one casing; for example, FEATURE_MAGIC_WAND holds
 * "ExemplarInpaintEnabled".
 */
namespace SnagitCommonDotNet
{
	public static class FeatureSwitchConstants
	{
		public const string FEATURE_ORGANIZATIONAL_LOGIN = "UseOrganizationalLogin";
		public const string FEATURE_CONTENT_CREATOR = "contentCreator";
		public const string FEATURE_WEB_ASSEMBLY = "webAssembly";
		public const string FEATURE_AUTODETECT_ORGLOGIN = "autoDetectOrgLogin";
		public const string PROVIDER_INSTALLER_SETTING = "InstallerSettingProvider";
		public const string PROVIDER_ENTITLEMENT = "EntitlementProvider";
		public const string FEATURE_TOOL_THEMING = "toolTheming";
		public const string FEATURE_MAGIC_WAND = "ExemplarInpaintEnabled";
	}
}
