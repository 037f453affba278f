/*
 * Builds the gateway endpoint addresses for retail recipe operations by appending a fixed,
 * versioned path to a caller-supplied base address.
 */
namespace ralraRex.RecipeGatewayAPI;

public static class GatewayApiUrl
{
    /// <summary>
    /// The base is used as given, so a trailing slash doubles up ("base/" gives
    /// "base//api/v1/Recipe/Retail/Search"), and a null base gives just the path.
    /// </summary>
    public static string GetRetailRecipesUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/Search";
    }
    
    public static string GetRetailRecipeSaleUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/Upsert";
    }
   
    public static string GetRetailRecipeStateChangeUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/Close";
    }
    
    public static string GetRetailRecipeCancelSaleUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/Cancel";
    }
    
    public static string GetRetailRecipeOrderInfoUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/OrderInfo";
    }
    
    public static string GetRetailRecipeOrderCompleteUrl(string url)
    {
        return $"{url}/api/v1/Recipe/Retail/OrderComplete";
    }
}
