/*
 * Empty input type for creating or updating a work.
 */
namespace Works.Dispatcher.Works;

public class CreateUpdateWorkDto
{
}
