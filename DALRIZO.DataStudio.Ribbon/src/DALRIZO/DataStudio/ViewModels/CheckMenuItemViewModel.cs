/*
 * A checkable menu item that runs one of two caller-supplied actions each time its checked state
 * actually flips.
 */
using System;

namespace DALRIZO.DataStudio.ViewModels
{
  public class CheckMenuItemViewModel : MenuItemViewModel
  {
    private bool m_IsChecked = false;
    private readonly Action m_DoCheck;
    private readonly Action m_DoUnCheck;

    public CheckMenuItemViewModel(string name, bool isChecked, Action doCheck, Action doUnCheck)
    {
      Name = name;
      IsCheckable = true;
      // Set through the field, so the initial state runs neither action.
      m_IsChecked = isChecked;
      m_DoCheck = doCheck;
      m_DoUnCheck = doUnCheck;
    }

    public override bool IsChecked
    {
      get { return m_IsChecked; }
      set
      {
        // Assigning the current value does nothing. Both actions are invoked without a null check.
        if (m_IsChecked != value)
        {
          m_IsChecked = value;

          if (m_IsChecked)
            m_DoCheck.Invoke();
          else
            m_DoUnCheck.Invoke();
        }
      }
    }
  }
}
