/*
 * Singleton whose constructor builds the shared cache manager, header builder, data settings, REST
 * client and resource client, then creates the network monitor singleton. Info only logs through
 * Logger, so it prints nothing while logging is off.
 */
using CyriNia;
using IxvoRa;
using IxvoRa.Class;
using WelvoZa.NetWork;


namespace ZalteRia
{
    public class ClassFactory : Singleton<ClassFactory>
    {

        public CacheManager cacheManager;

        public HttpHeader httpHeader;

        public DataSetting dataSetting;

        public RestClient restClient;

        public UnityResourceClient unityResourceClient;

        public ClassFactory()
        {

            this.cacheManager= new CacheManager();

			httpHeader = new HttpHeader();

			// DataSetting picks its platform variant from Info.appType in its constructor, so the
			// app type must be set before this runs.
			dataSetting = new DataSetting();

			restClient = new RestClient();

            unityResourceClient = new UnityResourceClient();

            SingletonSuperMono<NetWorkManager>.Create();

		}

        public void Info()
        {
            Logger.LogInfo("Init ClassFactory");
        }
    }
}
