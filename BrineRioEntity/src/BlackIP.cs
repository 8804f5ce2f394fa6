/*
 * Two plain data holders. BlackIP keeps an integer id, a content string, start and end strings,
 * and optional start and end times. BlackIPUser keeps an integer BlackIPId, a user name and an
 * integer user type. Neither class validates, links or compares its values; each property reads
 * and writes one private field, and the constructors only copy their arguments.
 */
using System;

namespace BrineRio.Entity
{
    public class BlackIP
    {
        private string contentField;

        private string endField;

        /// <summary>
        /// Null means no time was given. The two times are stored independently, and nothing checks
        /// that StartTime comes before EndTime.
        /// </summary>
        private Nullable<System.DateTime> endTimeField;

        private int idField;

        /// <summary>
        /// Kept as free text, like endField. Nothing here parses it or relates it to End.
        /// </summary>
        private string startField;

        private Nullable<System.DateTime> startTimeField;

        public BlackIP()
        {
        }

        /// <summary>
        /// Copies each argument into its field exactly as given, nulls included. No argument is
        /// checked, and Id may be zero or negative.
        /// </summary>
        public BlackIP(string content, string end, Nullable<System.DateTime> endTime, int id, string start, Nullable<System.DateTime> startTime)
        {
            contentField = content;
            endField = end;
            endTimeField = endTime;
            idField = id;
            startField = start;
            startTimeField = startTime;
        }

        public string Content
        {
            get
            {
                return contentField;
            }
            set
            {
                contentField = value;
            }
        }

        public string End
        {
            get
            {
                return endField;
            }
            set
            {
                endField = value;
            }
        }

        public Nullable<System.DateTime> EndTime
        {
            get
            {
                return endTimeField;
            }
            set
            {
                endTimeField = value;
            }
        }

        public int Id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
            }
        }

        public string Start
        {
            get
            {
                return startField;
            }
            set
            {
                startField = value;
            }
        }

        public Nullable<System.DateTime> StartTime
        {
            get
            {
                return startTimeField;
            }
            set
            {
                startTimeField = value;
            }
        }
    }

    /// <summary>
    /// Holds only the integer BlackIPId, not a reference to a BlackIP object, so resolving it is
    /// left to callers.
    /// </summary>
    public class BlackIPUser
    {
        private int blackIPIdField;

        private string userNameField;

        /// <summary>
        /// Any int is stored. The parameterless constructor leaves it at 0 and UserName at null.
        /// </summary>
        private int userTypeField;

        public BlackIPUser()
        {
        }

        /// <summary>
        /// Copies the three arguments straight into their fields with no checks.
        /// </summary>
        public BlackIPUser(int blackIPId, string userName, int userType)
        {
            blackIPIdField = blackIPId;
            userNameField = userName;
            userTypeField = userType;
        }

        public int BlackIPId
        {
            get
            {
                return blackIPIdField;
            }
            set
            {
                blackIPIdField = value;
            }
        }

        public string UserName
        {
            get
            {
                return userNameField;
            }
            set
            {
                userNameField = value;
            }
        }

        public int UserType
        {
            get
            {
                return userTypeField;
            }
            set
            {
                userTypeField = value;
            }
        }
    }
}
