/*
 * Formats numbers with the invariant culture, so grouping uses commas whatever the device's
 * locale.
 */
using System.Globalization;

namespace Bloop
{
    public static class Utils
    {
        /// <summary>Groups thousands: 12500 gives "12,500".</summary>
        public static string FormatNumber(int p_value)
        {
            return p_value.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
