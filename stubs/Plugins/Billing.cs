// Stand-in for the billing plugin: Init connects at once, no products are known, RestorePurchases
// restores nothing, and every Purchase finishes unpaid. Only tests set
// UM_InAppPurchaseManager.AnswerPaid to true, to have purchases answer paid; nothing else sets it.
using System;
using System.Collections.Generic;

namespace UM
{
    public class UM_InAppPurchaseManager
    {
        public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
        public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;

        /// <summary>Test-only: when true, purchases finish paid. Default false.</summary>
        public static bool AnswerPaid { get; set; }

        public bool IsInited { get; private set; }

        public List<UM_InAppProduct> InAppProducts { get; } = new List<UM_InAppProduct>();

        public void Init()
        {
            IsInited = true;
            Console.WriteLine("[billing] connected");
            OnBillingConnectFinishedAction?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
        }

        public void Purchase(string productId)
        {
            bool paid = AnswerPaid;
            Console.WriteLine("[billing] purchase " + productId + ": " + (paid ? "paid" : "not paid"));
            UM_InAppProduct product = new UM_InAppProduct { id = productId, AndroidId = productId };
            OnPurchaseFlowFinishedAction?.Invoke(new UM_PurchaseResult { isSuccess = paid, product = product });
        }

        public void RestorePurchases()
        {
            Console.WriteLine("[billing] restore purchases: nothing to restore");
        }
    }

    public class UM_InAppProduct
    {
        public string id { get; set; } = string.Empty;
        public bool IsConsumable { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string LocalizedPrice { get; set; } = string.Empty;
        public string AndroidId { get; set; } = string.Empty;
    }

    public class UM_PurchaseResult
    {
        public bool isSuccess { get; set; }
        public UM_InAppProduct product { get; set; }
    }

    public class UM_BillingConnectionResult
    {
        public bool isSuccess { get; set; }
    }
}
