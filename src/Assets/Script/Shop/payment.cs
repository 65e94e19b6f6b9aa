// Shop_GoldenBall_List names it payment (no using STNetwork), Item_Shop_Item STNetwork.payment
global using payment = STNetwork.payment;

namespace STNetwork
{
	// a golden-ball product as the store lists it (Payment_Module.CheckPaymentsCallback)
	public class payment
	{
		public string productid;
		public string price;
		public string currency;
		public double price_amount;
	}
}
