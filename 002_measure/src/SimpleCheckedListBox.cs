/*
 * Draws checked-list items so a selected item looks like an unselected one: it is redrawn with the
 * control's own colours and with every state flag except NoFocusRect dropped.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace measure 
{
    public class SimpleCheckedListBox : CheckedListBox
  {
    protected override void OnDrawItem(DrawItemEventArgs e)
    {            
      if ( (e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        DrawItemEventArgs es = new DrawItemEventArgs(e.Graphics, 
          e.Font, 
          new Rectangle(e.Bounds.Location, e.Bounds.Size), 
          e.Index, 
          e.State & DrawItemState.NoFocusRect, 
          this.ForeColor, 
          this.BackColor);          
        base.OnDrawItem (es);      
      }
      else
        base.OnDrawItem (e);
      
    }
  }

}
