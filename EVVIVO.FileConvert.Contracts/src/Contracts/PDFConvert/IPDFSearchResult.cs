/*
 * Carries the page number of one hit returned by IPDFConverter.Search.
 */
namespace Contracts.PDFConvert{
	public interface IPDFSearchResult{
		int PageNumber { get; set; }
	}
}
