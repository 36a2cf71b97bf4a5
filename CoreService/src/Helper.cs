namespace CoreService
{
    using Capture.Core.Data.Api.WorkItems;

 
}
