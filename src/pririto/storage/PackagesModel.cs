/*
 * Declares a DefaultModel subtype with only a parameterless constructor.
 */
using UnityEngine;

namespace pririto.storage
{
    public class PackagesModel : DefaultModel
    {
        public PackagesModel(){}

    }   
}
