/*
 * Holds an id, a value string, a Src string, a SpecID and an OrderId, each behind a pass-through
 * property; the text is exposed as SpecValues, plural, rather than under a name matching the
 * class.
 */
namespace BrineRio.Entity
{
    public class SpecValue
    {
        private int iDField;
        private string specValueField;
        private string SrcFiled;
        private int specIDFiled;
        private int orderIdField;

        public SpecValue()
        { }

        /// <summary>
        /// The parameter order is id, value text, src, spec id, order id; the two strings and the
        /// three ints can each be transposed without a compile error, so call sites must keep this
        /// order.
        /// </summary>
        public SpecValue(int iD, string sValue, string src, int SpecID, int orderId)
        {
            this.iDField = iD;
            this.specValueField = sValue;
            this.SrcFiled = src;
            this.specIDFiled = SpecID;
            this.orderIdField = orderId;
        }

        public int ID
        {
            get { return iDField; }
            set { iDField = value; }
        }
        public string SpecValues
        {
            get { return specValueField; }
            set { specValueField = value; }
        }
        public string Src
        {
            get { return SrcFiled; }
            set { SrcFiled = value; }
        }
        public int SpecID
        {
            get { return specIDFiled; }
            set { specIDFiled = value; }
        }
        public int OrderId
        {
            get { return orderIdField; }
            set { orderIdField = value; }
        }
    }
}
