/*
 * Extension methods that treat a collection of ResourceInformation as keyed by the pair of
 * resource type and production flag. An equality comparer uses the same pair. AddOrUpdate finds
 * entries through GetResource, so both follow one matching rule.
 */
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace LorvaTor {
    public static class ResourceHelper {
        public static void AddOrUpdate(this ICollection<ResourceInformation> aSelf, EResourceType aResourceType, bool aIsProd, int aQuantity) {
            ResourceInformation resource = aSelf.GetResource(aResourceType, aIsProd);
            if (resource != null) {
                // An existing entry has its Quantity replaced with the new amount, not added to.
                resource.Quantity = aQuantity;
            }
            else {
                resource = new ResourceInformation((int)aResourceType, aIsProd, aQuantity);
                aSelf.Add(resource);
            }
        }

        public static ResourceInformation GetResource(this ICollection<ResourceInformation> aSelf, EResourceType aResourceType, bool aIsProd) {
            int resourceType = (int)aResourceType;
            int count        = aSelf.Count;
            // Returns the first entry matching both the production flag and the integer resource
            // type. Returns null when none matches, including on an empty collection.
            for (int index = 0; index < count; index++) {
                ResourceInformation resource = aSelf.ElementAt(index);
                if (resource.IsProdResource == aIsProd && resource.ResourceType == resourceType)
                    return resource;
            }
            return null;
        }
    }

    public class ResourceInformationTypeComparer : IEqualityComparer<ResourceInformation> {
        public bool Equals(ResourceInformation x, ResourceInformation y) {
            return x.IsProdResource == y.IsProdResource && x.ResourceType == y.ResourceType;
        }

        public int GetHashCode(ResourceInformation obj) {
            // Hashes the same two fields that Equals compares, so entries that are equal under
            // Equals always get the same hash.
            int hash = 17;
            hash = hash * 12473 + obj.ResourceType;
            hash = hash * 12473 + obj.IsProdResource.GetHashCode();
            return hash;
        }
    }
}
