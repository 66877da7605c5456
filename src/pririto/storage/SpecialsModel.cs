/*
 * Model that stores the server's specials data unchanged under "specials", together with the
 * version. It creates the backing dictionary on the first update if none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace pririto.storage
{
    public class SpecialsModel : DefaultModel
    {
        public SpecialsModel()
        {
        }

        public SpecialsModel(IDictionary data) : base(data)
        {
            mainDataSource = data;
        }

        public override void update(IDictionary data, int version){
            if (mainDataSource == null)
            {
                mainDataSource = new Dictionary<string, object>();
            }
            // The previous specials value is replaced whole, not merged.
            mainDataSource["specials"] = data;
            if (!mainDataSource.Contains("version")){
                mainDataSource.Add("version", version);
            }else {
                mainDataSource["version"] = version;
            }
        }
    }
}
