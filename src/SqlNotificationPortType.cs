/*
 * Declares the orchestration port type for SqlNotification, a one-way operation. A
 * SqlNotificationMT message goes through this port and no response comes back. The attribute lists
 * only that one message type, and the static OperationInfo describes the same operation for the
 * runtime. Ports are created from a port id and a service proxy, and Clone copies them with the
 * copy constructor.
 */
namespace ESB.Extensions.Services
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Collections;
    using Microsoft.XLANGs.Core;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.RuntimeTypes;
    using Microsoft.BizTalk.XLANGs.BTXEngine;
    
    
    [Microsoft.XLANGs.BaseTypes.PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "")]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("SqlNotification", new System.Type[] {
            typeof(SqlNotificationMT)}, new string[] {})]
    [System.SerializableAttribute()]
    internal sealed class SqlNotificationPortType : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
    {
        
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
        
        // Declared OneWay, so the response type is null and no fault types are given. The name
        // must match both the attribute and the OperationsInformation key.
        public static Microsoft.XLANGs.Core.OperationInfo SqlNotification = new Microsoft.XLANGs.Core.OperationInfo("SqlNotification", OperationFlow.OneWay, typeof(ESB.Extensions.Services.SqlNotificationPortType), typeof(SqlNotificationMT), null, new System.Type[] {}, new string[] {});
        
        public SqlNotificationPortType(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) : 
                base(portInfo, s)
        {
        }
        
        public SqlNotificationPortType(ESB.Extensions.Services.SqlNotificationPortType p) : 
                base(p)
        {
        }
        
        // Returns a separate port copied from this one through the copy constructor.
        public override Microsoft.XLANGs.Core.PortBase Clone()
        {
            return new ESB.Extensions.Services.SqlNotificationPortType(this);
        }
        
        public static System.Collections.Hashtable OperationsInformation
        {
            get
            {
                // Each read builds a new table with only the SqlNotification entry, so changes
                // made by one caller never reach another.
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                h[((string)("SqlNotification"))] = SqlNotification;
                return h;
            }
        }
    }
}
