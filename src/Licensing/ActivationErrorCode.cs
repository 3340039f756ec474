/*
 * Result codes for licence activation with explicit int values. Zero means no error, the positive
 * values 1 and 2 report soft-limit states, and negative values report failures. The numbers, not
 * the order of declaration, define each code, and the enum is Serializable, so the values must
 * stay stable.
 */
using System;

namespace SnagitCommonDotNet.Licensing
{
	[Serializable] public enum ActivationErrorCode : int
	{
		LICENSE_NO_ERROR = 0,
		LICENSE_SOFT_LIMIT_REACHED = 1,
		LICENSE_SOFT_LIMIT_EXCEEDED = 2,
		LICENSE_HARD_LIMIT_REACHED = -7,
		LICENSE_METADATA_UNSUPPORTED = -6,
		LICENSE_VERSION_TOO_LOW = -5,
		LICENSE_UNLOCK_FAILED = -4,
		LIBRARY_SETUP_FAILED = -3,
		LIBRARY_VALIDATION_FAILED = -2,
		LIBRARY_RETURN_FAILED = -1,
		LICENSE_INVALID_ARGUMENT = -16,
		LICENSE_UNKNOWN_ERROR = -15,
		LICENSE_REQUEST_FAILED = -14,
		LICENSE_INVALID_SYSTEM_CLOCK = -13,
		LICENSE_SUBSCRIPTION_EXPIRED = -12,
		LICENSE_TYPE_UNSUPPORTED = -11,
		LICENSE_HOST_UNREACHABLE = -10,
		LICENSE_DEACTIVATION_CERTIFICATE_REQUEST_FAILED = -9,
		LICENSE_ACTIVATION_CERTIFICATE_REQUEST_FAILED = -8
	}
}
