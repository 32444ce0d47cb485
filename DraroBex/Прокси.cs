namespace DraroBex
{
    /// <summary>An element of КнопкиКонструктора.СписокПрокси.</summary>
    public class Прокси
    {
    }
}
