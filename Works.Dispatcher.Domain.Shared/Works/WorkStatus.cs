/*
 * Status record for a work order, holding a WorkType and printing as that type's name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Works.Dispatcher.Works
{
    public class WorkStatus : WorkData
    {
        public WorkType WorkType { get; set; }

        public Guid WorkStatusWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public override string ToString() => this.WorkType.ToString();
        /// <summary>
        /// Unmapped list of four status choices for contractors, built per instance. Options are
        /// matched by their Value strings, which are not in numeric order, so lookups must not rely
        /// on position.
        /// </summary>
        [NotMapped]
        public IEnumerable<SelectListItem> ContractorWorkType = new List<SelectListItem> {
            new SelectListItem {Value = "0", Text = "Issued"},
            new SelectListItem {Value = "1", Text = "Onsite" },
            new SelectListItem {Value = "11", Text = "ContractorCompleted" },
            new SelectListItem {Value = "3", Text = "AppointmentMade" }
        };
    }
}
