/*
 * Plain carriers for payment data: an incoming payment for an order, a result holding actual and
 * upstream amounts with a force-paid flag, and the parent ids tied to a forced payment.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class Payment
    {
        public string OrderId { get; set; }
        public string Type { get; set; }
        public decimal Amount { get; set; }
    }

    public class PaymentResult
    {
        public string OrderId { get; set; }
        public decimal Actual { get; set; }
        public decimal Upstream { get; set; }
        public bool ForcePaid { get; set; }
    }

    public class ForcePaidResult
    {
        public string OrderId { get; set; }
        public Guid? ParentId { get; set; }
        public string ParentOrderId { get; set; }
    }
}
