/*
 * Creates and holds one memory cache, one named request cache and one image picker, all built
 * together in the constructor.
 */
using CyriNia;

namespace ZalteRia
{
    public class CacheManager
    {
        public CacheManager()
        {
            this.memoryCache = new MemoryCache();
			this.requestCache = new Cache("MELMETIARequestCache");
			this.imagePicker = new ImagePicker();

		}
		public MemoryCache memoryCache;
		public CyriNia.Cache requestCache;
		public ImagePicker imagePicker;


    }
}
