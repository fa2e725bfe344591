/*
 * Holds objects in an in-memory dictionary. One SaveData overload makes a GUID key and returns it,
 * and the other stores under a given key.
 */
using System;
using System.Collections.Generic;

namespace QuasaDex.Data.Core.DataContainer
{
    public class NMDataContainerService : INMDataContainerService
    {
        private IDictionary<string, object> _dataContainer;

        public NMDataContainerService()
        {
            _dataContainer = new Dictionary<string, object>();
        }

        public string SaveData(object data)
        {
            var id = Guid.NewGuid().ToString();

            _dataContainer.Add(id, data);

            return id;
        }

        public void SaveData(string key, object data)
        {
            // Removing first lets Add replace an existing entry instead of throwing on a duplicate
            // key.
            _dataContainer.Remove(key);
            _dataContainer.Add(key, data);
        }

        public bool TryGetData<TValue>(string key, bool removeData, out TValue data)
        {
            object value;
            bool found;

            // A stored value that is not a TValue, including null, counts as not found.
            if (_dataContainer.TryGetValue(key, out value) && value is TValue)
            {
                data = (TValue)value;
                found = true;
            }
            else
            {
                data = default(TValue);
                found = false;
            }

            // Removal happens whether or not the read succeeded, so a wrong-type read still
            // discards the entry.
            if (removeData)
            {
                _dataContainer.Remove(key);
            }

            return found;
        }
    }
}
