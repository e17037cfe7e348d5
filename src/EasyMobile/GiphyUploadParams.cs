/*
 * Groups the string and flag inputs for a Giphy upload; as a struct, it is copied when assigned.
 */
namespace EasyMobile
{
	public struct GiphyUploadParams
	{
		public string localImagePath;
		public string sourceImageUrl;
		public string tags;
		public string sourcePostUrl;
		public bool isHidden;
	}
}
