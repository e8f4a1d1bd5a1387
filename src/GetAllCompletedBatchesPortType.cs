/*
 * Defines the BizTalk orchestration port type for one request-response operation,
 * GetAllCompletedBatches, which takes a GetAllCompletedBatchesRequestMT message and answers with a
 * GetAllCompletedBatchesResponseMT. The class attributes and the static OperationInfo describe the
 * same operation, so their name and message types must change together. The runtime builds ports
 * from a port id and a service proxy, and Clone copies them through the copy constructor.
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
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("GetAllCompletedBatches", new System.Type[] {
            typeof(GetAllCompletedBatchesRequestMT),
            typeof(GetAllCompletedBatchesResponseMT)}, new string[] {})]
    [System.SerializableAttribute()]
    internal sealed class GetAllCompletedBatchesPortType : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
    {
        
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;

        // The operation is request-response and declares no fault messages, shown by the empty
        // type and name arrays. Its name string must match the class attribute and the key used in
        // OperationsInformation.
        public static Microsoft.XLANGs.Core.OperationInfo GetAllCompletedBatches = new Microsoft.XLANGs.Core.OperationInfo("GetAllCompletedBatches", OperationFlow.RequestResponse, typeof(ESB.Extensions.Services.GetAllCompletedBatchesPortType), typeof(GetAllCompletedBatchesRequestMT), typeof(GetAllCompletedBatchesResponseMT), new System.Type[] {}, new string[] {});
        
        public GetAllCompletedBatchesPortType(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) : 
                base(portInfo, s)
        {
        }
        
        public GetAllCompletedBatchesPortType(ESB.Extensions.Services.GetAllCompletedBatchesPortType p) : 
                base(p)
        {
        }
        
        // Returns a new port of this same type, built by the copy constructor from this instance.
        public override Microsoft.XLANGs.Core.PortBase Clone()
        {
            return new ESB.Extensions.Services.GetAllCompletedBatchesPortType(this);
        }
        
        public static System.Collections.Hashtable OperationsInformation
        {
            get
            {
                // Each read builds a new table with a single entry, so a caller that changes it
                // does not affect later reads.
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                h[((string)("GetAllCompletedBatches"))] = GetAllCompletedBatches;
                return h;
            }
        }
    }
}
