/*
 * Gives business classes a shared connection string and helpers that turn a given or current time
 * into a UTC value or a UTC midnight date.
 */
namespace JALRINEX.Business
{
    using System;

    public abstract class BaseBusiness
    {
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
	public string ConnectionString { get; set; }

        /// <summary>
        /// ToUniversalTime treats a DateTime of Unspecified kind as local before the result becomes
        /// a DateTimeOffset.
        /// </summary>
        public DateTimeOffset GetUTCDateTime(DateTime date)
        {
            return date.ToUniversalTime();
        }

        public DateTimeOffset GetCurrentDateTime()
        {
            return DateTimeOffset.Now.ToUniversalTime();
        }

        public DateTimeOffset GetUTCDate(DateTime date)
        {
            return date.ToUniversalTime().Date;
        }

        public DateTimeOffset GetCurrentDate()
        {
            var date = DateTimeOffset.Now;
            date = date.ToUniversalTime();
            return new DateTimeOffset(date.Date, TimeSpan.Zero);
        }
    }
}
