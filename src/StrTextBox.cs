/*
 * A TextBox subclass with no members of its own; it behaves as TextBox.
 */
using System.Windows.Forms;

namespace DalsaBex
{
    public class StrTextBox : TextBox
    {
    }
}
