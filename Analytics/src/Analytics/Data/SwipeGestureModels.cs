/*
 * Two plain data holders with auto-properties only and no logic.
 */
namespace Analytics.Data
{
    public class Measurements
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public double Amount { get; set; }
        public double Discount { get; set; }
        /// <summary>
        /// Null here means no value was given, unlike Amount and Discount, which default to zero.
        /// </summary>
        public double? OptionalPrice { get; set; }
        public double? OptionalDiscount { get; set; }
        public double? OptionalWeight { get; set; }
        public double? OptionalTotal { get; set; }
        public double? OptionalAmount { get; set; }
        public int Count { get; set; }
        public bool IsActive { get; set; }
    }

    public class Classification
    {
        public int Level { get; set; }
        public string Category { get; set; }
        public string Code { get; set; }
        public string Summary { get; set; }
    }
}
