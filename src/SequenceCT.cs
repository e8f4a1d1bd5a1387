/*
 * Defines a correlation type that ties orchestration messages together by the pair of promoted
 * properties BatchId and SequenceId, as named in its attribute.
 */
namespace ESB.Extensions.Services
{
    using Microsoft.XLANGs.Core;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.RuntimeTypes;
    
    
    [Microsoft.XLANGs.BaseTypes.CorrelationTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "ESB.Extensions.Schemas.BatchId", "ESB.Extensions.Schemas.SequenceId")]
    internal sealed class SequenceCT : Microsoft.XLANGs.Core.CorrelationType
    {
        
        public static readonly Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
        
        /// <summary>
        /// This single static array serves both Properties and PropertiesList, so every instance
        /// and caller sees the same objects. Its order matches the order of the property names in
        /// the attribute.
        /// </summary>
        private static Microsoft.XLANGs.BaseTypes.PropertyBase[] _properties = new PropertyBase[] {
                new ESB.Extensions.Schemas.BatchId(),
                new ESB.Extensions.Schemas.SequenceId()};
        
        public override Microsoft.XLANGs.BaseTypes.PropertyBase[] Properties
        {
            get
            {
                return _properties;
            }
        }
        
        public static Microsoft.XLANGs.BaseTypes.PropertyBase[] PropertiesList
        {
            get
            {
                return _properties;
            }
        }
    }
}
