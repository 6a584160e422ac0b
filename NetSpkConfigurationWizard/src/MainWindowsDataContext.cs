/*
 * Holds the wizard's CanMoveNext and CanFinish flags. Every set raises a property-change
 * notification, even when the value is unchanged.
 */
using CommonUtils;

namespace NetSpk.ConfigurationWizard
{
  public class MainWindowsDataContext : ANotifyPropertyChanged
  {
    #region --- Properties ---
    private bool m_canMoveNext;
    public bool CanMoveNext
    {
      get { return m_canMoveNext; }
      set { m_canMoveNext = value; OnPropertyChanged("CanMoveNext"); }
    }
    private bool m_canFinish;
    public bool CanFinish
    {
      get { return m_canFinish; }
      set { m_canFinish = value; OnPropertyChanged("CanFinish"); }
    }
    #endregion
  }
}
