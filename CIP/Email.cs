/*
 * Builds and sends notification mail about part changes. Each subclass constructor stores the
 * user, part numbers and related values on the shared Email properties and then calls its own
 * Send, so constructing an object is what sends the mail. Send stamps the current time and picks
 * subject and body by the type argument. It passes Type, Subject and Body to
 * Global.dbAdapter.SendDBMail when OkSend is set. Type is the fixed category of the subclass,
 * while the type argument chooses the wording, so the two can differ.
 */
using System;

namespace SYDALIX.CIP
{
    /// <summary>
    /// Type is fixed to 'Insert', and the type argument chooses between the 'Insert' and 'ManuAdd'
    /// wording.
    /// </summary>
    public class InsertEmail : Email
    {
        //Variables member to Insert Email Bodies and Subject
        private string _table = "";
        private string _manufacturer = "";
        private string _manufacturerPN = "";

        //Constructor
        public InsertEmail(string user, string type, string originalPN, string table)
        {
            this.User = user;
            this.Type = "Insert";
            this.OriginalPN = originalPN;
            this.Table = table;
            // Send must run last because it reads OriginalPN and Table set above. Manufacturer
            // fields stay empty here, so a 'ManuAdd' type from this constructor sends a body with
            // empty manufacturer text.
            Send(user, type);
        }

        public InsertEmail(string user, string type, string originalPN, string manufacturer, string manufacturerPN)
        {
            this.User = user;
            this.Type = "Insert";
            this.OriginalPN = originalPN;
            this.Manufacturer = manufacturer;
            this.ManufacturerPN = manufacturerPN;
            // Table stays empty here, so an 'Insert' type from this constructor names an empty
            // table in the body.
            Send(user, type);
        }

        //properties
        public string Table
        {
            set { _table = value; }
            get { return _table; }
        }
        public string Manufacturer
        {
            set { _manufacturer = value; }
            get { return _manufacturer; }
        }
        public string ManufacturerPN
        {
            set { _manufacturerPN = value; }
            get { return _manufacturerPN; }
        }

        //Class Functions
        /// <summary>
        /// Send function send an email when a part is Inserted or a Manufacturer is added to an Existing Part
        /// </summary>
        /// <param name="user">User who made the change</param>
        /// <param name="type">Type example Insert</param>
        public void Send(string user, string type)
        {
            // The time is taken once, so the time and date parts of the body come from the same
            // instant; both are formatted with the current culture.
            Date = DateTime.Now;
            User = user;

            // The match on type is exact and case-sensitive. On a new object any other value
            // leaves OkSend false, so nothing is sent.
            if (type == "Insert")
            {
                Subject = "CIP Notification: " + OriginalPN + " Created";
                Body = "Part number " + OriginalPN + " has been inserted into the " + Table +
                    " table in the CIP database by " + User +
                    " at " + Date.ToShortTimeString() + " on " + Date.ToShortDateString() + ".";
                OkSend = true; //Insert part is always send to DB
            }
            else if (type == "ManuAdd")
            {
                Subject = "CIP Notification: Manufacturer Part Associated with " + OriginalPN;

                Body = "The Manufacturer part " + ManufacturerPN + " from " + Manufacturer +
                    " has been associated with part " + OriginalPN + " by " + User + " at " + Date.ToShortTimeString() +
                    " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            if (OkSend)
            {
                // Type, not the type argument, goes to SendDBMail, so a 'ManuAdd' notice is sent
                // under 'Insert'.
                Global.dbAdapter.SendDBMail(Type, Subject, Body);
            }
        }

    }

}

namespace SYDALIX.CIP
{
    /// <summary>
    /// A notification e-mail about a change in CIP; sent through the database's mail routine.
    /// </summary>
    public class Email
    {
        /// <summary>
        /// Every string starts empty and _okSend starts false, so a subclass sends nothing unless
        /// its Send matches a type.
        /// </summary>
        private string _user = "";
        private string _type = "";
        private string _originalPN = "";
        private string _subject = "";
        private string _body = "";
        private DateTime _date;
        private bool _okSend = false;

        public Email()
        {
        }

        public string User
        {
            set { _user = value; }
            get { return _user; }
        }
        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }
        public string OriginalPN
        {
            set { _originalPN = value; }
            get { return _originalPN; }
        }
        public string Subject
        {
            set { _subject = value; }
            get { return _subject; }
        }
        public string Body
        {
            set { _body = value; }
            get { return _body; }
        }
        public DateTime Date
        {
            set { _date = value; }
            get { return _date; }
        }
        public bool OkSend
        {
            set { _okSend = value; }
            get { return _okSend; }
        }
    }

    /// <summary>
    /// Type is fixed to 'Delete', and the type argument chooses between the 'Delete' and
    /// 'ManuDelete' wording.
    /// </summary>
    public class DeleteEmail : Email
    {
        private string _manufacturer = "";
        private string _manufacturerPN = "";

        //Constructor
        public DeleteEmail(string user, string type, string originalPN)
        {
            this.User = user;
            this.Type = "Delete";
            this.OriginalPN = originalPN;
            // Send must follow the assignments above because it reads them to build the text.
            Send(user, type);
        }

        public DeleteEmail(string user, string type, string originalPN, string manufacturer, string manufacturerPN)
        {
            this.User = user;
            this.Type = "Delete";
            this.OriginalPN = originalPN;
            this.Manufacturer = manufacturer;
            this.ManufacturerPN = manufacturerPN;
            Send(user, type);
        }

        //properties
        public string Manufacturer
        {
            set { _manufacturer = value; }
            get { return _manufacturer; }
        }
        public string ManufacturerPN
        {
            set { _manufacturerPN = value; }
            get { return _manufacturerPN; }
        }

        /// <summary>
        /// Send function send an email when a part is Deleted or a Manufacturer part is removed from a Part
        /// </summary>
        /// <param name="user">User who made the change</param>
        /// <param name="type">Type example Delete</param>
        public void Send(string user, string type)
        {
            Date = DateTime.Now;
            User = user;

            if (type == "Delete")
            {
                Subject = "CIP Notification: " + OriginalPN + " Deleted";
                // The body names no table, only the part, the user and the time.
                Body = "Part number " + OriginalPN + " has been deleted from the CIP database by " + User +
                    " at " + Date.ToShortTimeString() + " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            else if (type == "ManuDelete")
            {
                Subject = "CIP Notification: Manufacturer Part Removed from " + OriginalPN;
                Body = "The Manufacturer part " + ManufacturerPN + " from " + Manufacturer +
                    " has been removed from part " + OriginalPN + " by " + User + " at " + Date.ToShortTimeString() +
                    " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            if (OkSend)
            {
                Global.dbAdapter.SendDBMail(Type, Subject, Body);
            }
        }
    }

    /// <summary>
    /// Type is fixed to 'Update', and the type argument chooses the 'Update', 'AssignTMP' or
    /// 'ManuUpdate' wording.
    /// </summary>
    public class UpdateEmail : Email
    {
        private string _newPN = "";
        private string _manufacturer = "";
        private string _manufacturerPN = "";

        //Constructor
        public UpdateEmail(string user, string type, string originalPN, string newPN)
        {
            this.User = user;
            this.Type = "Update";
            this.OriginalPN = originalPN;
            this.NewPN = newPN;
            Send(user, type);
        }

        public UpdateEmail(string user, string type, string originalPN, string newPN, string manufacturer, string manufacturerPN)
        {
            this.User = user;
            this.Type = "Update";
            this.OriginalPN = originalPN;
            this.NewPN = newPN;
            this.Manufacturer = manufacturer;
            this.ManufacturerPN = manufacturerPN;
            Send(user, type);
        }

        //properties
        public string NewPN
        {
            set { _newPN = value; }
            get { return _newPN; }
        }
        public string Manufacturer
        {
            set { _manufacturer = value; }
            get { return _manufacturer; }
        }
        public string ManufacturerPN
        {
            set { _manufacturerPN = value; }
            get { return _manufacturerPN; }
        }

        /// <summary>
        /// Send function send an email when a part or its Manufacturer part is updated, or a TMP part is assigned
        /// </summary>
        /// <param name="user">User who made the change</param>
        /// <param name="type">Type example Update</param>
        public void Send(string user, string type)
        {
            Date = DateTime.Now;
            User = user;

            if (type == "Update")
            {
                Subject = "CIP Notification: " + OriginalPN + " Updated";
                // The '(now …)' part appears only when the number changed, using an exact,
                // case-sensitive comparison. Example: OriginalPN 'A1' and NewPN 'A2' give 'Part
                // number A1 (now A2) has been updated…', while equal numbers leave it out.
                Body = "Part number " + OriginalPN + (OriginalPN == NewPN ? "" : " (now " + NewPN + ")") +
                    " has been updated in the CIP database by " + User +
                    " at " + Date.ToShortTimeString() + " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            else if (type == "AssignTMP")
            {
                Subject = "CIP Notification: " + OriginalPN + " Assigned to " + NewPN;
                Body = "The TMP part number " + OriginalPN + " has been assigned to part " + NewPN + " by " + User +
                    " at " + Date.ToShortTimeString() + " on " + Date.ToShortDateString() + ".";
                // Unlike the other cases, sending depends on the TempAssignedNotify preference
                // read from a new SitePreferences object. When that is false, the text is built
                // but no mail goes out.
                OkSend = new SitePreferences().TempAssignedNotify;
            }
            else if (type == "ManuUpdate")
            {
                Subject = "CIP Notification: Manufacturer Part Updated on " + OriginalPN;
                Body = "The Manufacturer part " + ManufacturerPN + " from " + Manufacturer +
                    " of part " + OriginalPN + " has been updated by " + User + " at " + Date.ToShortTimeString() +
                    " on " + Date.ToShortDateString() + ".";
                OkSend = true;
            }
            if (OkSend)
            {
                // As in the other subclasses, the category sent is Type ('Update') for all three
                // wordings.
                Global.dbAdapter.SendDBMail(Type, Subject, Body);
            }
        }
    }
}
