using System;

namespace SnagitCommonDotNet.Utilities
{
    public class DateTimeWrapper : IDateTime
    {
        public DateTime Now => DateTime.Now;
        public DateTime Today => DateTime.Today;
        public DateTime MinValue => DateTime.MinValue;
        public bool TryParse(string s, out DateTime result) => DateTime.TryParse(s, out result);
    }
}
