/*
 * Shapes blob transfers: named content, a fetch request by name, and save input that adds a group
 * id. Required makes validation fail when the name is missing.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Works.Dispatcher.File;
public class BlobDto
{
    public byte[] Content { get; set; }

    public string Name { get; set; }
}

public class GetBlobRequestDto
{
    [Required] public string Name { get; set; }
}

public class SaveBlobInputDto
{
    public byte[] Content { get; set; }

    [Required] public string Name { get; set; }

    public Guid GroupId { get; set; }
}
