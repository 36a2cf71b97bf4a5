using Capture.Core.Data.Contracts.Configuration;

namespace Capture.Core.Data.Configuration
{
    public class User : IUser
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
