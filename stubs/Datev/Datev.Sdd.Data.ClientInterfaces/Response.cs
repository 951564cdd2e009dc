// Stand-in for DATEV's Datev.Sdd.Data.ClientInterfaces (DATEV can't be had here): the answer to a Request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Datev.Sdd.Data.ClientInterfaces
{
    public class Message
    {
        public string MessageType { get; set; }
    }

    public class Response : IDisposable
    {
        public List<Message> Messages { get; } = new List<Message>();
        public string Data { get; set; }
        public bool HasData { get { return !string.IsNullOrEmpty(Data); } }

        public XmlReader CreateReader()
        {
            return XmlReader.Create(new StringReader(Data), new XmlReaderSettings { IgnoreWhitespace = true });
        }

        public void Dispose()
        {
        }
    }
}
