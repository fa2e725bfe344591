/*
 * Contract for holding objects in memory under string keys, optionally removing them when read.
 */
namespace QuasaDex.Data.Core.DataContainer
{
    public interface INMDataContainerService
    {
        string SaveData(object data);
        void SaveData(string key, object data);
        bool TryGetData<TValue>(string key, bool removeData, out TValue data);
    }
}
