/*
 * Adds token headers to each outgoing UnityWebRequest and skips any token that is null or empty. A
 * provider built without a device token therefore sends only x-fit-token.
 */
using UnityEngine.Networking;

namespace ZalteRia
{
    public class TokenCredentialProvider : IRestCredentialProvider
    {
        private const string KeyName = "x-fit-token";
        private const string DeviceTokenKeyName = "x-device-token";

        public TokenCredentialProvider(string fitToken,string deviceToken = null)
        {
            FitToken = fitToken;
            DeviceToken = deviceToken;
        }

        public string FitToken { get; private set; }

        public string DeviceToken { get; private set; }

        /// <summary>
        /// CommonRequest calls this after setting its own headers, so these values replace any
        /// header of the same name set earlier.
        /// </summary>
        public void Apply(RestClient client, UnityWebRequest request)
        {
            if(!string.IsNullOrEmpty(FitToken))
            {
                request.SetRequestHeader(KeyName, FitToken);
            }

            if(!string.IsNullOrEmpty(DeviceToken))
            {
                request.SetRequestHeader(DeviceTokenKeyName, DeviceToken);
            }
        }
    }
}
