/*
 * Implements the login callbacks, most of them with empty bodies. It keeps an
 * authentication-failed flag and the chosen device settings. Calling Logged raises the AfterLogged
 * event.
 */
using System;
using Wrapper;

namespace NetSpk.ConfigurationWizard
{
  public class Login : ILogin
  {

    #region --- Event handling --- 

    public event EventHandler AfterLogged;

    #endregion

    #region --- Methods ---

    public void AuthenticationFailed()
    {
      // The flag is only ever set to true here; nothing in this class clears it.
      UserAuthenticationFailed = true;

    }

    public void OnDevicesImported()
    {

    }

    public void Init()
    {

    }

    public void Logged()
    {
      OnAfterLogged();
    }

    protected virtual void OnAfterLogged()
    {
      // When no handler is subscribed, nothing happens.
      if(AfterLogged != null) AfterLogged(this, EventArgs.Empty);
    }

    public void Exit()
    {
      
    }

    public void LoginInfoEvent(LoginState state, object value)
    {

    }

    #endregion

    #region --- Properties ---
    public bool UserAuthenticationFailed { get; set; }

    public DevicePref ChosenDevice { get; set; }
    public DeviceConnection ChosenDeviceConnection { get; set; }
    public bool ChosenIsOnline { get; set; }
    public bool RememberPasswordFromAuth { get; set; }
    #endregion

  }
}
