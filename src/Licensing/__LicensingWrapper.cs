namespace SnagitCommonDotNet.Licensing
{
	/// <summary>
	/// Key activates from a software key, User from a signed-in account, and Passive without
	/// either.
	/// </summary>
	public enum ActivationType
	{
		Key,
		User,
		Passive
	}

	public enum LicenseType
	{
		Perpetual,
		/// <summary>
		/// The name the maintenance code uses for a perpetual licence.
		/// </summary>
		Retail = Perpetual,
		Subscription,
		Trial,
		Inactive,
		Unknown
	}

	/// <summary>
	///     Interface for the reboot of the licensing framework
	/// </summary>
	public interface ILicensingWrapperController
	{
		void ReturnLicense();
		SnagitLicenseInfo GetLicenseInfo();
		SnagitTrialInfo GetTrialInfo();
		void RefreshLicenseData();
		bool UsePassiveLicensing();
		void Buy();
		bool HasTrialBeenExtended();
		bool ExtendTrial();
		bool HasTrialBeenReset();
		bool ResetTrial();
		bool HasReminderShownInPast24hrs();
		/// <summary>
		/// Returns LICENSE_NO_ERROR on success. Negative codes are failures, and positive codes are
		/// soft-limit warnings.
		/// </summary>
		ActivationErrorCode ActivateWithUser(string tscId, string token);
		void StartTrial();
	}
}
