using Identity.Product.Services.Model;

namespace SnagitCommonDotNet.IdentityIntegration
{
	/// <summary>
	/// Holds product and user data for identity, plus flags that shape sign-in behaviour.
	/// </summary>
	public interface IIdentityModel
	{
		#region Public properties

		ProductData ProductData { get; set; }

		UserProfile UserData { get; set; }

		SignInType ActiveSignInType { get; set; }

		/// <summary>
		/// Records that the user declined to sign in, so later prompts can respect that choice.
		/// </summary>
		bool SignInRefused { get; set; }

		/// <summary>
		/// Set during shutdown so that sign-in work can skip actions that should not happen while
		/// closing.
		/// </summary>
		bool SnagitIsClosing { get; set; }

		#endregion

		#region Public methods

		void Populate();

		void RefreshUserData();

		#endregion
	}

	/// <summary>
	///     This enum tells us the type of sign-in we are currently using.
	/// </summary>
	public enum SignInType
	{
		/// <summary>
		///     No sign in is currently active.
		/// </summary>
		None,

		/// <summary>
		///     An asynchronous sign-in operation has been started.
		/// </summary>
		Async,

		/// <summary>
		///     An asynchronous refresh operation has been started.
		/// </summary>
		Refresh,

		/// <summary>
		///     A sign-in operation is occurring that does not affect the sign-in control's state.
		/// </summary>
		Welcome,

		/// <summary>
		///     The trial reminder is shown to a user who is not signed in (or is offline), offering sign-in.
		/// </summary>
		Signin,

		/// <summary>
		///     The trial reminder is shown to a signed-in user, offering sign-out.
		/// </summary>
		Signout
	}
}
