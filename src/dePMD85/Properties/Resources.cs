namespace dePMD85.Properties
{
    /// <summary>
    /// Prostor jmen, který CPUpanel importuje; dePMD85 nemá vlastní prostředky.
    /// </summary>
    internal class Resources
    {
    }
}
