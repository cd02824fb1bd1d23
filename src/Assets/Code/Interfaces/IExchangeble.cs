namespace Assets.Code.Interfaces
{
    /// <summary>
    /// Marks a store item that StoreController collects for exchange.
    /// </summary>
    public interface IExchangeble
    {
    }
}
