// Stand-in for the app store's billing service (in-app purchase): the game names no billing plug-in, so
// Payment_Module calls this small store. It lists every product it is asked for and answers every purchase
// as not paid; only a test's own call (TestOnly_AnswerPaid) makes it answer paid.
using System;
using System.Collections.Generic;

public static class Store
{
	public class Product
	{
		public string id;
		public string price;
		public string currency;
		public double price_amount;
	}

	public class Receipt
	{
		public string id;
		public bool paid;
		public string order_id;
	}

	// TEST ONLY: a test sets it to have the store answer its purchases as paid. The game never sets it.
	public static bool TestOnly_AnswerPaid;

	static int sOrderCount;

	// the stand-in keeps no price list: each product is listed at no price
	public static void GetProducts(List<string> ids, Action<List<Product>> cb)
	{
		List<Product> products = new List<Product>();
		foreach (string id in ids)
		{
			products.Add(new Product { id = id, price = "JPY 0", currency = "JPY", price_amount = 0 });
		}
		cb(products);
	}

	public static void Purchase(string id, Action<Receipt> cb)
	{
		Receipt receipt = new Receipt { id = id, paid = TestOnly_AnswerPaid };
		if (receipt.paid)
		{
			receipt.order_id = string.Format("TEST.{0}", ++sOrderCount);
		}
		cb(receipt);
	}
}
