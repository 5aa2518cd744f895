/// <summary>
/// Seven values, MiniGame through PayCurrency, implicitly numbered zero to six.
/// </summary>
public enum Availability
{
    MiniGame,
    Special,
    Facebook,
    PromotedGame,
    Pay,
    RateGame,
    PayCurrency
}
