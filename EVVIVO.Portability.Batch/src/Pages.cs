using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    [DataContract]
    public class Pages : IPages
    {
        [DataMember]
        private List<Page> _pages = new List<Page>();

        [DataMember]
        public String Folder { get; set; }

        public ZipFile ZipRef { get; set; }

        public IPage Add()
        {
            var page = new Page(Folder + (_pages.Count + 1) + "/", ZipRef);
            _pages.Add(page);
            return page;
        }

        public IEnumerator<IPage> GetEnumerator()
        {
            return _pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
