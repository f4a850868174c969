/*
 * Base for files tied to work orders, holding a file name and a group id.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Works.Dispatcher.Works
{
    public class WorkFile : WorkData
    {
        /// <summary>
        /// The suffix check is case-sensitive, so "a.JPG" is not counted as an image.
        /// </summary>
        [NotMapped]
        public bool IsImage =>
            FileName.EndsWith(".jpg") || FileName.EndsWith(".jpeg") || FileName.EndsWith(".png") ||
            FileName.EndsWith(".gif");


        /// <summary>
        /// Each new instance gets its own group id unless one is set.
        /// </summary>
        public Guid GroupId { get; set; } = Guid.NewGuid();
        
        public string FileName { get; set; } = string.Empty;
    }
}
