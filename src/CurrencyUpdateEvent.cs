/// <summary>
/// Carries no data; CurrencyDisplay rereads the currency when one arrives.
/// </summary>
public class CurrencyUpdateEvent
{
}
