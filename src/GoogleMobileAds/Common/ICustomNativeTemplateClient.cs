using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface must be implemented by custom native template clients.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// The template ID.
        /// </summary>
        /// <returns>The template ID.</returns>
        string GetTemplateId();

        /// <summary>
        /// The asset keys that can be passed here can be listed with GetAvailableAssetNames.
        /// </summary>
        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
