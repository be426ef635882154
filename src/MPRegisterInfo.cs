/*
 * Holds the child processor register infos of a multiprocessor system, all of one board type.
 * Create must run first: it allocates the child collection and seeds Configuration with the
 * topology check entry that TopologyCheck later updates. Add fixes the member type on its first
 * success, creates a child through PlatformObjectAccessInt, copies the parent's connection type
 * and net client into it, and chooses a free port address and a unique processor name. Setting
 * ConnectionTypeInternal or NetClientInternal later pushes the value to every existing child. The
 * explicit interface members route calls through STAInvoker and wrap them in an AutomationFlag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformManagement.Foundation.Utils;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;
using torneTec.PlatformObjects.RDV.Resources;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects
{
  /// <remarks>
  /// A new instance should created by using <c>CreateRegisterInfo</c> of the <see cref="torneTec.PlatformManagement.Automation.IPmPlatformConfiguration"/>and should be added to a valid instance of the 
  /// <see cref="torneTec.PlatformManagement.Automation.IPmPlatformRegisterInfos"/>object, provided by the <see cref="torneTec.PlatformManagement.Automation.IPmPlatformConfiguration.RegisterInfos"/> property or the <see cref="RegisterInfos"/> property respectivly.
  /// </remarks>
  /// <seealso cref="torneTec.PlatformManagement.Automation.IPmMultiprocessorRegisterInfo"/>
  /// <seealso cref="torneTec.PlatformManagement.Automation.IPmPlatformObjectType"/>
  /// <seealso cref="torneTec.PlatformManagement.Automation.PlatformType"/>
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
  [System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmMultiprocessorRegisterInfo))]
  [System.Runtime.InteropServices.ComVisible(true)]
  public class MPRegisterInfo : torneTec.PlatformManagement.PlatformObjects.RegisterInfo.RegisterInfoBase,
    IPmMultiprocessorRegisterInfo
  {
    /// <summary>
    /// Do not attempt to create an instance of this class but use <see cref="IPmPlatformConfiguration.CreateRegisterInfo"/>
    /// and add the instance to the with the <see cref="IPmPlatformRegisterInfos"/> to the <see cref="IPmPlatformConfiguration.RegisterInfos"/> property or the <see cref="RegisterInfos"/> property
    /// </summary>
    public MPRegisterInfo()
    {
    }

    /// <summary>
    /// Null until Create runs; Add, Children and RegisterInfos all hand out or use this same
    /// collection instance.
    /// </summary>
    private RegisterInfoCollection m_RegisterInfos;
    /// <summary>
    /// Topology check kept as an int (1 enabled, 0 disabled), enabled by default, and mirrored into
    /// Configuration under EnableTopologyCheck.
    /// </summary>
    private int m_TopologyCheck = 1;
    /// <summary>
    /// MultiProcessor means no member type chosen yet; the first Add fixes the type every later processor
    /// must share.
    /// </summary>
    private PlatformType m_MPMemberType = PlatformType.MultiProcessor;

    #region RegisterInfoBase Members

    /// <summary>
    /// The base result is returned, but the collection, the Configuration entry and the zero port
    /// address are set up whatever that result is.
    /// </summary>
    public override bool Create(object featureManager, object configuration)
    {
      bool retval = base.Create(featureManager, configuration);

      m_RegisterInfos = new PlatformManagement.PlatformObjects.RegisterInfo.RegisterInfoCollection();
      this.Configuration.Add("EnableTopologyCheck", m_TopologyCheck);

      this.PortAddress = 0;

      return retval;
    }

    #endregion

    #region IPmMultiprocessorRegisterInfo Member

    public object RegisterInfos
    { get { return m_RegisterInfos; } }

    /// <summary>
    /// Convert.ToBoolean treats any nonzero int as true. The setter stores 1 or 0 and either
    /// updates or inserts the Configuration entry, so it works with or without the entry Create
    /// seeded.
    /// </summary>
    public bool TopologyCheck
    {
      get
      { return Convert.ToBoolean(m_TopologyCheck); }
      set
      {
        m_TopologyCheck = Convert.ToInt32(value);
        if (Configuration.ContainsKey("EnableTopologyCheck"))
        {
          Configuration["EnableTopologyCheck"] = m_TopologyCheck;
        }
        else
        {
          Configuration.Add("EnableTopologyCheck", m_TopologyCheck);
        }
      }
    }

    /// <summary>
    /// Always MultiProcessor; the type of the member processors is tracked separately in
    /// m_MPMemberType.
    /// </summary>
    public override PlatformType Type
    {
      get
      {
        return PlatformType.MultiProcessor;
      }
    }

    /// <summary>
    /// Adds a new processor of a supported type to the configuration.
    /// </summary>
    /// <param name="platformtype">type of processor to add</param>
    /// <returns>reference to the registerinfo object</returns>
    public object Add(PlatformType platformtype)
    {
      // While no type is fixed, only DS1006 or DS1202 are accepted; after that only the same
      // type is, otherwise a COMException reports both types.
      if (m_MPMemberType == PlatformType.MultiProcessor)
      {
        // Example: a first Add(DS1006) fixes DS1006, and a later Add(DS1202) throws with the
        // message formatted from (DS1006, DS1202). A first Add of any other type throws with
        // MultiProcessor as the first format argument.
        if ((platformtype == PlatformType.DS1006) || (platformtype == PlatformType.DS1202))
        {
          m_MPMemberType = platformtype;
        }
        else
        {
          throw new System.Runtime.InteropServices.COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_ADD_TYPE_MISSMATCH, m_MPMemberType, platformtype));
        }
      }
      else if (m_MPMemberType == platformtype)
      {
        m_MPMemberType = platformtype;
      }
      else
      {
        throw new System.Runtime.InteropServices.COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_UNABLE_TO_ADD_TYPE_MISSMATCH, m_MPMemberType, platformtype));
      }

      // The member type is already fixed at this point, so it stays fixed even if this creation
      // returns null.
      IPlatformObject registerInfo = this.PlatformObjectAccessInt.CreatePlatformRegisterInfo(m_MPMemberType, "");
      if (registerInfo != null)
      {
        (registerInfo as RegisterInfoBase).Parent = this;
        (registerInfo as RegisterInfoBase).ConnectionTypeInternal = this.ConnectionTypeInternal;
        (registerInfo as RegisterInfoBase).NetClientInternal = this.NetClientInternal;

        // Starting from the child's initial port address, the address is raised by 0x10 until no
        // child in the collection uses it, for at most 80 steps. Example: a start of 0x0 with 0x0
        // and 0x10 taken ends at 0x20.
        for (int index = 0; index < 80; index++)
        {
          if (m_RegisterInfos.Contains((registerInfo as PlatformRegisterInfo).PortAddress) == false)
          {
            break;
          }
          (registerInfo as PlatformRegisterInfo).PortAddress = (registerInfo as PlatformRegisterInfo).PortAddress + 0x10;
        }

        #region processor-name
        (registerInfo as RegisterInfoBase).ProcessorName
          = ProcessorNameGenerator.GetProcessorName(0, name => m_RegisterInfos.Contains(name));
        #endregion
      }
      // The name above was produced by ProcessorNameGenerator starting at 0 and skipping names
      // already in the collection. The child is added only after that, so its own name is not
      // counted against it.
      m_RegisterInfos.Add(registerInfo);
      return registerInfo;
    }

    /// <summary>
    /// Uniqueness is checked first, then validity, and both before Add runs, so a rejected name
    /// leaves the member type and the collection unchanged.
    /// </summary>
    public object AddWithCustomName(PlatformType platformtype, string processorname)
    {
      if (m_RegisterInfos.Contains(processorname))
      {
        throw new System.Runtime.InteropServices.COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_RENAME_PROCESSOR_NOT_UNIQUE, processorname));
      }

      if (!ProcessorNameGenerator.IsValidProcessorName(processorname))
      {
        throw new System.Runtime.InteropServices.COMException(string.Format(RDVResources.IDS_EXCEPTION_MP_PROCESSORNAME_INVALID, processorname));
      }

      // Add assigns a generated name and appends the child; the generated name is then replaced
      // with the caller's name.
      RegisterInfoBase registerInfo = Add(platformtype) as RegisterInfoBase;
      if (registerInfo != null)
      {
        registerInfo.ProcessorName = processorname;
      }
      return registerInfo;
    }
    #endregion

    /// <summary>
    /// Returns the live collection, so the propagating setters below reach every child present at
    /// the time they are called.
    /// </summary>
    public override IEnumerable<IPlatformRegisterInfo> Children
    {
      get
      {
        return m_RegisterInfos;
      }
    }

    /// <summary>
    /// The container itself always reports port address 0, and the setter ignores the given value
    /// and stores 0.
    /// </summary>
    public override int PortAddress
    {
      get
      {
        return 0;
      }
      set
      {
        base.PortAddress = 0;
      }
    }

    public override InterfaceConnectionType ConnectionTypeInternal
    {
      get
      {
        return base.ConnectionTypeInternal;
      }
      set
      {
        // The base value is set first, then copied to each existing child; children added later
        // receive it in Add. Cast throws InvalidCastException for a child that is not a
        // RegisterInfoBase.
        base.ConnectionTypeInternal = value;
        var children = Children.Cast<RegisterInfoBase>();
        foreach (RegisterInfoBase registerInfo in children)
        {
          registerInfo.ConnectionTypeInternal = value;
        }
      }
    }

    public override string NetClientInternal
    {
      get
      {
        return base.NetClientInternal;
      }
      set
      {
        // Same propagation as ConnectionTypeInternal: the base value first, then each existing
        // child.
        base.NetClientInternal = value;
        var children = Children.Cast<RegisterInfoBase>();
        foreach (RegisterInfoBase registerInfo in children)
        {
          registerInfo.NetClientInternal = value;
        }
      }
    }

    #region IPmMultiprocessorRegisterInfo Member

    bool IPmMultiprocessorRegisterInfo.TopologyCheck
    {
      get
      {
        // As in the other explicit members, a redirected call re-enters this interface member
        // through the lambda, and the direct branch uses the public member under an
        // AutomationFlag.
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<bool> del = () => ((IPmMultiprocessorRegisterInfo)this).TopologyCheck;
          return m_STAInvoker.Call<bool>(del);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { return TopologyCheck; }
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<bool> del = newValue => ((IPmMultiprocessorRegisterInfo)this).TopologyCheck = newValue;
          m_STAInvoker.Call<bool>(del, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { TopologyCheck = value; }
        }
      }
    }

    object IPmMultiprocessorRegisterInfo.RegisterInfos
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<object> del = () => ((IPmMultiprocessorRegisterInfo)this).RegisterInfos;
          return m_STAInvoker.Call<object>(del);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { return RegisterInfos; }
        }
      }
    }

    /// <summary>
    /// Per-instance invoker shared by all explicit members here; as a field initializer it is set
    /// before the constructor body runs, wherever it is declared.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

    string IPmMultiprocessorRegisterInfo.NetClient
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<string> del = () => ((IPmMultiprocessorRegisterInfo)this).NetClient;
          return m_STAInvoker.Call<string>(del);
        }
        else
        {
          // Reads the inherited NetClient property, not NetClientInternal, inside the flag scope.
          using (AutomationFlag flag = new AutomationFlag(true))
          { return NetClient; }
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<string> del = newValue => ((IPmMultiprocessorRegisterInfo)this).NetClient = newValue;
          m_STAInvoker.Call<string>(del, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { NetClient = value; }
        }
      }
    }

    InterfaceConnectionType IPmMultiprocessorRegisterInfo.ConnectionType
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<InterfaceConnectionType> del = () => ((IPmMultiprocessorRegisterInfo)this).ConnectionType;
          return m_STAInvoker.Call<InterfaceConnectionType>(del);
        }
        else
        {
          // Reads the inherited ConnectionType property inside the flag scope.
          using (AutomationFlag flag = new AutomationFlag(true))
          { return ConnectionType; }
        }
      }
      set
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapperVoid<InterfaceConnectionType> del = newValue => ((IPmMultiprocessorRegisterInfo)this).ConnectionType = newValue;
          m_STAInvoker.Call<InterfaceConnectionType>(del, value);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { ConnectionType = value; }
        }
      }
    }

    PlatformType IPmMultiprocessorRegisterInfo.Type
    {
      get
      {
        if (m_STAInvoker.InvokeRequired == true)
        {
          STAInvoker.STACallWrapper<PlatformType> del = () => ((IPmMultiprocessorRegisterInfo)this).Type;
          return m_STAInvoker.Call<PlatformType>(del);
        }
        else
        {
          using (AutomationFlag flag = new AutomationFlag(true))
          { return Type; }
        }
      }
    }

    object IPmMultiprocessorRegisterInfo.Add(PlatformType platformtype)
    {
      if (m_STAInvoker.InvokeRequired == true)
      {
        STAInvoker.STACallWrapper<object, PlatformType> del = type => ((IPmMultiprocessorRegisterInfo)this).Add(type);
        return m_STAInvoker.Call<object, PlatformType>(del, platformtype);
      }
      else
      {
        // In the direct branch, any COMException from Add for a mismatched type reaches the caller
        // unchanged.
        using (AutomationFlag flag = new AutomationFlag(true))
        { return Add(platformtype); }
      }
    }

    object IPmMultiprocessorRegisterInfo.AddWithCustomName(PlatformType platformtype, string processorname)
    {
      if (m_STAInvoker.InvokeRequired == true)
      {
        STAInvoker.STACallWrapper<object, PlatformType, string> del = (type, name) => ((IPmMultiprocessorRegisterInfo)this).AddWithCustomName(type, name);
        return m_STAInvoker.Call<object, PlatformType, string>(del, platformtype, processorname);
      }
      else
      {
        // In the direct branch, the name checks in AddWithCustomName run inside the flag scope,
        // and their COMExceptions reach the caller.
        using (AutomationFlag flag = new AutomationFlag(true))
        { return AddWithCustomName(platformtype, processorname); }
      }
    }

    #endregion
  }
}
