/*
 * ExecuteCheckPayments asks the store for every cash-table product id and hands
 * CheckPaymentsCallback a payment list. A purchase runs as a chain. RequestBilling posts
 * requestBillingPage, its reply's bridgeTransId is kept, and Store.Purchase follows. A paid
 * receipt then posts checkBillingPage, and on success the balances are set and PaymentCallback
 * gets the bought quantity. The chain's state lives in fields, so a second RequestBilling before
 * the first finishes replaces the product the later steps read.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

// golden-ball purchase: the products from the store, then requestBillingPage, the store's purchase and checkBillingPage
public class Payment_Module : SingletoneMonobehaviour<Payment_Module>
{
	public Action<List<payment>> CheckPaymentsCallback;
	public Action<int> PaymentCallback;

	/// <summary>
	/// Set by RequestBilling and by its reply, then read by the later callbacks.
	/// </summary>
	int Billing_Cash_ID;
	payment Billing_Product;
	int Bridge_Trans_ID;

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void ExecuteCheckPayments()
	{
		List<string> product_ids = new List<string>();
		foreach (static_cash_item item in Singletone<DataTableManager>.Instance.cash_table_DataTable.List)
		{
			product_ids.Add(item.pid_aos);
		}

		// Products_CallBack turns each returned product into a payment entry.
		Store.GetProducts(product_ids, Products_CallBack);
	}

	void Products_CallBack(List<Store.Product> products)
	{
		List<payment> list = new List<payment>();
		foreach (Store.Product product in products)
		{
			list.Add(new payment { productid = product.id, price = product.price, currency = product.currency, price_amount = product.price_amount });
		}

		// With no listener, the list is dropped.
		if (CheckPaymentsCallback != null)
		{
			CheckPaymentsCallback(list);
		}
	}

	//--------------------------------------------------------------------------------------------------------------------------------------------------
	public void RequestBilling(int cash_id, payment product)
	{
		Billing_Cash_ID = cash_id;
		Billing_Product = product;

		QPacket pkg = new QPacket("requestBillingPage", PACKET_TYPE.POST);
		pkg.Params.Add("pid", product.productid);

		SingletoneMonobehaviour<TestServer>.Instance.Send(pkg, RequestBilling_CallBack, false);
	}

	void RequestBilling_CallBack(object[] obj)
	{
		requestBillingPage billing = obj[0] as requestBillingPage;

		// over the monthly limit: RecivePacket has shown the popup and hands the answer on
		if (billing.retcode == (int)RETURN_CODE.CESA_DEPOSITS_LIMIT_REACHED)
		{
			return;
		}

		// Kept for checkBillingPage, which sends it back with the order id.
		Bridge_Trans_ID = billing.bridgeTransId;

		Store.Purchase(Billing_Product.productid, Purchase_CallBack);
	}

	void Purchase_CallBack(Store.Receipt receipt)
	{
		// not paid: nothing to check, the player is told the payment did not go through
		if (!receipt.paid)
		{
			Open_Error((int)RETURN_CODE.CHECK_BILLING_ERROR_RETRY);
			return;
		}

		QPacket pkg = new QPacket("checkBillingPage", PACKET_TYPE.POST);
		pkg.Params.Add("pid", receipt.id);
		pkg.Params.Add("bridgeTransId", Bridge_Trans_ID.ToString());
		pkg.Params.Add("order_id", receipt.order_id);

		SingletoneMonobehaviour<TestServer>.Instance.Send(pkg, CheckBilling_CallBack, false);
	}

	void CheckBilling_CallBack(object[] obj)
	{
		checkBillingPage check = obj[0] as checkBillingPage;

		// RecivePacket hands checkBillingPage on whatever its retcode
		if (check.retcode != (int)RETURN_CODE.SUCCESS_QUERY)
		{
			Open_Error(check.retcode);
			return;
		}

		// The balances become the server's totals; nothing is added on the client.
		UserDataManager.GoldenBall.Value = check.golden_ball;
		UserDataManager.GiftGoldenBall.Value = check.bonus_golden_ball;

		if (TrackingBehaviour.Instance != null)
		{
			TrackingBehaviour.Instance.SendPayment(Billing_Product.productid, 1, Billing_Product.currency, Billing_Product.price_amount);
		}

		static_cash_item cash_item = Singletone<DataTableManager>.Instance.cash_table_DataTable.GetData(Billing_Cash_ID);

		if (PaymentCallback != null)
		{
			// For example, a cash_quantity of 100 with a bonus of 10 reports 110.
			PaymentCallback(cash_item.cash_quantity + cash_item.bonus_quantity);
		}
	}

	void Open_Error(int retcode)
	{
		// The retcode is the row looked up in error_locale; the title is fixed.
		SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(
			"Error", Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.error_locale, retcode));
	}
}
