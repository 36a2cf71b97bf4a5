// Stands in for the typed capability access of Saraff.Twain (a customised build that is not served): each
// capability reads and sets its value through the Twain32 calls of the same capability constant.
namespace Saraff.Twain
{
    public class TwainCapabilities
    {
        private readonly Twain32 _twain;

        internal TwainCapabilities(Twain32 twain)
        {
            _twain = twain;
        }

        public Capability<TwCompression> Compression => new Capability<TwCompression>(_twain, TwCapabilityConstant.ICAP_COMPRESSION);
        public Capability<bool> AutomaticColorEnabled => new Capability<bool>(_twain, TwCapabilityConstant.CAP_AUTOMATICCOLORENABLED);
        public Capability<int> BitDepth => new Capability<int>(_twain, TwCapabilityConstant.ICAP_BITDEPTH);
    }

    public class Capability<T>
    {
        private readonly Twain32 _twain;
        private readonly TwCapabilityConstant _capability;

        internal Capability(Twain32 twain, TwCapabilityConstant capability)
        {
            _twain = twain;
            _capability = capability;
        }

        /// <summary>The values that the source supports.</summary>
        public Twain32.Enumeration Get() => new Twain32.Enumeration(_twain.GetSupportedValues(_capability));

        public T GetCurrent() => (T)_twain.GetCurrentCap(_capability);

        public void Set(T value) => _twain.SetCap(_capability, value);
    }
}
