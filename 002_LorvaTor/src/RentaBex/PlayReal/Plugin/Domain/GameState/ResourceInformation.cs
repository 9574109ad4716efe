using System;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// An amount of one resource (an EResourceType as int), in stock or in production.
	/// </summary>
	[Serializable]
	public class ResourceInformation
	{
		public int ResourceType { get; set; }
		public bool IsProdResource { get; set; }
		public int Quantity { get; set; }

		public ResourceInformation() { }

		public ResourceInformation(int aResourceType, bool aIsProdResource, int aQuantity = 0)
		{
			ResourceType = aResourceType;
			IsProdResource = aIsProdResource;
			Quantity = aQuantity;
		}

		public ResourceInformation CreateCopy()
		{
			return (ResourceInformation)MemberwiseClone();
		}
	}
}
