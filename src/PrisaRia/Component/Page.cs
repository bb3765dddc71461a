namespace PrisaRia.Component
{
/// <summary>
/// Base of every page that ContentManagerBase shows.
/// </summary>
public class Page : Base
{
}
}
