/*
 * Options contract with a single settable string, csprojlocation.
 */
namespace ApiGenerator.Contracts.SourceControl
{
    public interface ISourceControlOptions
    {
        string csprojlocation { get; set; }
    }
}
