/*
 * Stamps a parent id, the current local time and a creator id onto job and work records that have
 * no parent yet. The list methods change the items in place and return them in a new list. The
 * single-item overload wraps its item in an array and reuses the list version.
 */
using Microsoft.AspNetCore.Mvc.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Utils
{
    public static class DataUtils
    {
        public static List<T> InitJobData<T>(this IEnumerable<T> source, Guid id, Guid creatorId) where T : JobData
        {                                                                   
            // ToList runs the Select at once, so items change here. A record already tied to a
            // parent keeps it: with id G, an empty JobDetailId becomes G but H stays H. An empty
            // id changes nothing.
            var result = source?.Select(x=> 
            { if (x!=null && x.JobDetailId == Guid.Empty && id!=Guid.Empty)
                {
                    x.JobDetailId = id;
                    x.CreatedDate = DateTime.Now;
                    x.CreatorId = creatorId;
                   
                };
                    return x;}
            ).ToList();
            // A null source gives an empty list, never null, while null items are kept as nulls.
            if (result == null)
            {
                result= new List<T>();  
            }
            return result;
            
        }

        public static List<T> InitWorkData<T>(IEnumerable<T> source, Guid id, Guid creatorId) where T : WorkData
        {
            var result = source?.Select(x =>
            {
                if (x != null && x.WorkId == Guid.Empty&&id!=Guid.Empty)
                {
                    x.WorkId = id;
                    x.CreatedDate = DateTime.Now;
                    x.CreatorId = creatorId;
                }

                return x;
            }
            ).ToList();
            if (result == null)
                result = new List<T>();
            return result;

        }
        public static T InitWorkData<T>(T source, Guid id, Guid creatorId) where T : WorkData
        {
            return InitWorkData<T>(new[] { source }, id, creatorId).First();

        }


    }
}
