/*
 * Contract that checks region status with the listed methods and reports the result asynchronously
 * through a callback.
 */
using System;
using System.Collections.Generic;

namespace EasyMobile.Internal.Privacy
{
	internal interface IPlatformEEARegionValidator
	{
		void ValidateEEARegionStatus(List<EEARegionValidationMethods> methods, Action<EEARegionStatus> callback);
	}
}
