/*
 * Fixed set of gender values. The private constructor means only the static Male and Female
 * instances exist, each exposing its one-letter code through StringValue.
 */
namespace RenreNex.PCL.Models
{
    public class Gender
    {
        private string _stringValue;

        public string StringValue
        {
            get
            {
                return _stringValue;
            }
        }

        private Gender(string stringValue)
        {
            _stringValue = stringValue;
        }

        public static Gender Male = new Gender("m");

        public static Gender Female = new Gender("f");
    }
}
