// Stand-in for the SharePoint client object model (Microsoft.SharePoint.Client), which needs a
// SharePoint server. It holds the members measure.Database.DataExporter calls: list items are
// built and queued as the real client queues them, and ExecuteQuery, which would send them to the
// server, fails with a clear exception, as the real one does when no server can be reached.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;

namespace Microsoft.SharePoint.Client
{
    public class SharePointOnlineCredentials : ICredentials
    {
        public string UserName { get; private set; }
        readonly SecureString password;

        public SharePointOnlineCredentials(string username, SecureString password)
        {
            UserName = username;
            this.password = password;
        }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return new NetworkCredential(UserName, password);
        }
    }

    public class ClientContext : IDisposable
    {
        internal readonly List<ListItem> pending = new List<ListItem>();

        public ICredentials Credentials { get; set; }
        public Web Web { get; private set; }

        public ClientContext(string webFullUrl)
        {
            Web = new Web(this);
        }

        /// <summary>Would send the queued changes to the server; there is none here.</summary>
        public void ExecuteQuery()
        {
            int count = pending.Count;
            pending.Clear();
            throw new WebException("The SharePoint site cannot be reached: no SharePoint server is available to this build ("
                + count + " queued list item change(s) not sent).", WebExceptionStatus.ConnectFailure);
        }

        public void Dispose()
        {
            pending.Clear();
        }
    }

    public class Web
    {
        public ListCollection Lists { get; private set; }

        internal Web(ClientContext context)
        {
            Lists = new ListCollection(context);
        }
    }

    public class ListCollection
    {
        readonly ClientContext context;

        internal ListCollection(ClientContext context)
        {
            this.context = context;
        }

        public List GetByTitle(string title)
        {
            return new List(context);
        }
    }

    public class ListItemCreationInformation
    {
    }

    public class List
    {
        readonly ClientContext context;

        internal List(ClientContext context)
        {
            this.context = context;
        }

        public ListItem AddItem(ListItemCreationInformation parameters)
        {
            return new ListItem(context);
        }
    }

    public class ListItem
    {
        readonly ClientContext context;
        readonly Dictionary<string, object> fieldValues = new Dictionary<string, object>();

        internal ListItem(ClientContext context)
        {
            this.context = context;
        }

        public object this[string fieldName]
        {
            set { fieldValues[fieldName] = value; }
        }

        /// <summary>Queues the item's field values for the next ExecuteQuery.</summary>
        public void Update()
        {
            context.pending.Add(this);
        }
    }
}
