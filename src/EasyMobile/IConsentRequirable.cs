/*
 * Contract for a consent status that callers can grant or revoke, with an event that carries the
 * updated status.
 */
using System;

namespace EasyMobile
{
	public interface IConsentRequirable
	{

		event Action<ConsentStatus> DataPrivacyConsentUpdated;

		/// <summary>
		/// Current consent status.
		/// </summary>
		ConsentStatus DataPrivacyConsent { get; }

		void GrantDataPrivacyConsent();

		void RevokeDataPrivacyConsent();

	}
}
