/*
 * Entry subclass that adds no members and behaves exactly as Entry.
 */
using Xamarin.Forms;

namespace TordeVo.Controls
{
    public class TableEntry : Entry
    {
    }
}
