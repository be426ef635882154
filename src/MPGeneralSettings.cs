/*
 * Exposes the multiprocessor general settings (topology check and online calibration start
 * behaviour) to automation clients and to a property grid. Each explicit interface member first
 * checks the STAInvoker; when a switch is required it hands a lambda that re-enters the same
 * interface member to the invoker. Otherwise it runs the public member inside an AutomationFlag
 * scope. The public setters call CheckDeviceStateDisconnected before writing, and the automation
 * setters also consult an AppDomain data slot first. The topology check flag is stored as an int
 * platform property of the device (1 for true, 0 for false).
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.Common.Resources;

using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.RDV.Resources;



namespace torneTec.PlatformObjects
{
  /// <remarks>
  /// Do not attempt to create an instance of this class but use the <b>GeneralSettings</b> property of
  /// the <see cref="torneTec.PlatformManagement.Automation.IPmPlatformExtensionPort.DeviceExtension"/>.
  /// </remarks>
  /// <seealso cref="torneTec.PlatformManagement.Automation.IPmMultiprocessorGeneralSettings"/>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmMultiprocessorGeneralSettings))]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class MPGeneralSettings : GeneralSettingsBase, 
    IPmMultiprocessorGeneralSettings, torneTec.Visualization.PropertyGrid.IRestrictEnumeration
  {
    /// <summary>
    /// Device given to the constructor; it is the target of every topology check read and write
    /// through MpExtensionHelpers.
    /// </summary>
    private DeviceExtensionBase m_device;
    /// <summary>
    /// One invoker per instance; its InvokeRequired decides, for each interface call, whether the
    /// call is redirected through Call.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    public MPGeneralSettings(DeviceExtensionBase device):base(device)
    { m_device = device; }

    #region IPmGeneralSettings Member

    bool IPmMultiprocessorGeneralSettings.EnableTopologyCheck
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          // The cast to the interface makes the lambda re-enter this explicit member rather than
          // the public property, so the redirected call also passes through the AutomationFlag
          // branch.
          STAInvoker.STACallWrapper<bool> del = () => ((IPmMultiprocessorGeneralSettings)this).EnableTopologyCheck;
          return m_STAInvoker.Call<bool>(del);
        }
        else
        {
          // The flag is disposed when the using block ends, so it covers only this single read.
          using (AutomationFlag flag = new AutomationFlag(true))
          { return EnableTopologyCheck; }
        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = newValue => ((IPmMultiprocessorGeneralSettings)this).EnableTopologyCheck = newValue;
          m_STAInvoker.Call<bool>(del, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            // The slot blocks the write only when it is a two-element array holding a bool false
            // at index 0 and a string reason at index 1; then the reason becomes the
            // InvalidOperationException message and nothing is written. A missing slot, another
            // length, true at index 0, or a non-string reason all fall through to the write.
            object[] isConfigurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
            if (isConfigurationAllowed != null && isConfigurationAllowed.Length == 2)
            {
              if (isConfigurationAllowed[0] is bool && ((bool)isConfigurationAllowed[0]) == false)
              {
                string reason = isConfigurationAllowed[1] as string;
                if (reason != null)
                {
                  throw new System.InvalidOperationException(reason);
                }
              }
            }
            // The public setter adds its own CheckDeviceStateDisconnected call on top of the gate
            // above.
            EnableTopologyCheck = value;
          }
        }
      }
    }
    OnlineCalibrationBehavior IPmMultiprocessorGeneralSettings.StartOnlineCalibrationBehavior
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<OnlineCalibrationBehavior> del = () => ((IPmMultiprocessorGeneralSettings)this).StartOnlineCalibrationBehavior;
          return m_STAInvoker.Call<OnlineCalibrationBehavior>(del);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { return StartOnlineCalibrationBehavior; }
        }

      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior> del = newValue => ((IPmMultiprocessorGeneralSettings)this).StartOnlineCalibrationBehavior = newValue;
          m_STAInvoker.Call<OnlineCalibrationBehavior>(del, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          {
            // Same ConfigurationAllowed gate as the EnableTopologyCheck setter, applied before the
            // public setter runs.
            object[] isConfigurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
            if (isConfigurationAllowed != null && isConfigurationAllowed.Length == 2)
            {
              if (isConfigurationAllowed[0] is bool && ((bool)isConfigurationAllowed[0]) == false)
              {
                string reason = isConfigurationAllowed[1] as string;
                if (reason != null)
                {
                  throw new System.InvalidOperationException(reason);
                }
              }
            }
            StartOnlineCalibrationBehavior = value;
          }
        }
      }
    }
    bool IPmMultiprocessorGeneralSettings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
    {
      if (m_STAInvoker.InvokeRequired == true)
      {
        STAInvoker.STACallWrapper<bool,OnlineCalibrationBehavior> del = b => ((IPmMultiprocessorGeneralSettings)this).SupportsStartOnlineCalibrationBehavior(b);
        return m_STAInvoker.Call<bool, OnlineCalibrationBehavior>(del, behavior);
      }
      else
      {
        using (AutomationFlag flag = new AutomationFlag(true))
        { return SupportsStartOnlineCalibrationBehavior(behavior); }
      }
    }


    #endregion
    #region IPmGeneralSettings Member

    /// <summary>
    /// Passes the behaviour straight to the base implementation; the explicit interface method
    /// calls this member.
    /// </summary>
    public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior)
    {
      return base.SupportsStartOnlineCalibrationBehavior(behavior);
    }

    #endregion

    #region GeneralSettingsBase Member
    [Browsable(true)]
    public override OnlineCalibrationBehavior StartOnlineCalibrationBehavior
    {
      get
      {
        return base.StartOnlineCalibrationBehavior;
      }
      set
      {
        // Runs before the base assignment, so the new behaviour is stored only after this check
        // returns.
        this.DeviceExtension.CheckDeviceStateDisconnected();
        base.StartOnlineCalibrationBehavior = value;
      }
    }

    #endregion

    #region PropertyEditor Support
    [Browsable(false)]
    public bool MPGeneralSettingsWritable
    {
      get
      {
        // Its name is referenced as a string in the DependencyInvokeBindingAttribute on
        // EnableTopologyCheck, so renaming it breaks that binding.
        return (this.ConnectionState == ConnectionState.Disconnected);
      }
    }

    #endregion // PropertyEditor
    #region IPmMultiprocessorGeneralSettings Member

    /// <summary>
    /// Category, description and display name come from resource keys; the binding ties whether the
    /// property grid entry can be edited to MPGeneralSettingsWritable.
    /// </summary>
    [LocalizableCategory("IDS_CATEGORY_GENERAL_SETTINGS",
  "torneTec.PlatformObjects.Common.Resources.CommonResources",
  "torneTec.PlatformBase", 98000),
    LocalizableDescription("IDS_DESCRIPTION_TOPOLOGY_CHECK",
    "torneTec.PlatformObjects.RDV.Resources.RDVResources",
    "torneTec.PlatformBase"),
    HelpID(50384896),
    LocalizableDisplayName("IDS_DISPLAY_NAME_TOPOLOGY_CHECK",
    "torneTec.PlatformObjects.RDV.Resources.RDVResources",
    "torneTec.PlatformBase"),
      DependencyInvokeBindingAttribute("MPGeneralSettingsWritable", true)
  ]
    public bool EnableTopologyCheck
    {
      get
      {
        object topologyCheckValue;
        bool retVal = false;
        // Only a stored int equal to 1 gives true; null or any other int gives false, and a boxed
        // value that is not an int makes the unboxing cast throw InvalidCastException.
        MpExtensionHelpers.GetPlatformPropertyValue(this.m_device, "EnableTopologyCheck", out topologyCheckValue);
        if (topologyCheckValue != null && ((int)topologyCheckValue) == 1)
        { retVal = true; }
        return retVal;
      }

      set
      {
        this.DeviceExtension.CheckDeviceStateDisconnected();
        // True is written as 1 and false as 0, the same encoding the getter reads back under the
        // same property name.
        int newValue = 0;
        if (value)
        {
          newValue = 1;
        }
        MpExtensionHelpers.SetPlatformPropertyValue(this.m_device, "EnableTopologyCheck", newValue);
      }
    }

    #endregion
  }
}
