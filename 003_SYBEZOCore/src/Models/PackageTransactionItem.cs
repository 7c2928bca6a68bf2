/*
 * A transaction history entry read from JSON, plus a Line image name that is not serialized and
 * notifies bindings. Every new item starts with line_middle.png, so callers who want another image
 * must set Line after creation.
 */
using System;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace SYBEZO.Core.Models
{
    public class PackageTransactionItem : BindableBase
    {
        /// <summary>
        /// Private and thus never serialized by default. JsonIgnore on the Line property keeps it
        /// out of JSON as well.
        /// </summary>
        [JsonIgnore]
        private string _line;

        public Guid Id { get; set; }

        public DateTime TransactionDate { get; set; }

        public string Status { get; set; }

        public string LockerBankName { get; set; }

        public string MailRoomName { get; set; }

        public string Description { get; set; }

        public string Note { get; set; }

        public string UserName { get; set; }

        public string TimeZoneId { get; set; }

        [JsonIgnore]
        public string Line { get => _line; set => SetProperty(ref _line, value); }

        public PackageTransactionItem()
        {
            this.Line = "line_middle.png";
        }
    }
}
