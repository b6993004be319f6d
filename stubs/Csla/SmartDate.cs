// Stand-in for CSLA .NET 3.x (Csla.SmartDate), written from the SelviBex callers.
using System;

namespace Csla
{
    /// <summary>
    /// A date that may be empty. The data context holds these columns as DateTime?, and null
    /// converts to and from the empty date.
    /// </summary>
    [Serializable]
    public struct SmartDate
    {
        private readonly DateTime? _date;

        public SmartDate(DateTime date)
        {
            _date = date;
        }

        public bool IsEmpty => !_date.HasValue;

        /// <summary>DateTime.MinValue when empty.</summary>
        public DateTime Date => _date ?? DateTime.MinValue;

        public string Text => ToString();

        public override string ToString() => ToString(null);

        /// <summary>Empty text for an empty date.</summary>
        public string ToString(string format) => _date.HasValue ? _date.Value.ToString(format) : string.Empty;

        public static implicit operator SmartDate(DateTime date) => new SmartDate(date);

        public static implicit operator SmartDate(DateTime? date) => date.HasValue ? new SmartDate(date.Value) : new SmartDate();

        public static implicit operator DateTime?(SmartDate date) => date._date;

        public static explicit operator DateTime(SmartDate date) => date.Date;
    }
}
