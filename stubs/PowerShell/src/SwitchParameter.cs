// Stands in for PowerShell's System.Management.Automation.SwitchParameter, which 005 takes as a batch query's switch: the
// served PowerShellStandard.Library holds reference assemblies only, whose members do nothing when run under Mono.
namespace System.Management.Automation
{
    public struct SwitchParameter
    {
        public SwitchParameter(bool isPresent)
        {
            IsPresent = isPresent;
        }

        public bool IsPresent { get; }

        public static implicit operator bool(SwitchParameter switchParameter)
        {
            return switchParameter.IsPresent;
        }
    }
}
