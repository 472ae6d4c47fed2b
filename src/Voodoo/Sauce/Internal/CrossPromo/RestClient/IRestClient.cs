/*
 * Cross-promo client: fetch game info and downloads, check retrieval, cache videos.
 */
namespace Voodoo.Sauce.Internal.CrossPromo.RestClient
{
    internal interface IRestClient
    {
        void GetGameInfoAndDownload();
        bool IsRetrieveInfo();
        void BufferVideosInCache();
    }
}
