// Stand-in for the Unity IAP product type that EasyMobile hands out: its store metadata.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductMetadata metadata = new ProductMetadata();
	}
}
