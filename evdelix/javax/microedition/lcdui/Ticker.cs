/*
 * Ticker carries no text or state; its only member is an empty constructor.
 */
namespace evdelix.javax.microedition.lcdui
{
    public class Ticker
    {
        public Ticker()
        {
        }
    }
}
