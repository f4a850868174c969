/*
 * Paged, sorted request for works, filtered by text, priority, urgency, paid state and a date
 * range. Urgency and paid are passed as integers.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

public class GetWorkListDto : PagedAndSortedResultRequestDto
{
    public virtual string Filter { get; set; }

    public virtual string Priority { get; set; }

    public virtual int Urgency { get; set; }

    public virtual int Paid { get; set; }

    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
