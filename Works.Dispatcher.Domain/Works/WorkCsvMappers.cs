/*
 * Defines three TinyCsvParser mappings that turn spreadsheet rows into Work entities, one per
 * export layout. The completed-order mapping reads only the order id from column 2. The paid-order
 * mapping takes the order id from the column 3 text after a '#'. The service-order mapping fills
 * contacts, times, one job item template and an Issued status from fixed columns. Columns are
 * zero-based indexes, so each layout must keep these positions.
 */
using System.Globalization;
using Microsoft.Extensions.Localization;
using TinyCsvParser.Mapping;
using TinyCsvParser.Model;
using TinyCsvParser.TypeConverter;
using Works.Dispatcher.Localization;
using Works.Dispatcher.Utils;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Works;

public class WorkCompleteOrderCsvMapper : CsvMapping<Work>
{
    private readonly DecimalConverter _decimalConverter;

    private readonly DateTimeConverter _dateTimeConverter;
    
    public WorkCompleteOrderCsvMapper() : base()
    {
        _decimalConverter = new DecimalConverter(new NumberFormatInfo(), NumberStyles.Float);
        _dateTimeConverter = new DateTimeConverter("dd/MM/yyyy hh:mm tt");
        MapProperty(2, x => x.OrderId);
    }
}

public class WorkPaidOrderCsvMapper : CsvMapping<Work>
{
    private readonly DecimalConverter _decimalConverter;

    private readonly DateTimeConverter _dateTimeConverter;
    
    public WorkPaidOrderCsvMapper() : base()
    {
        _decimalConverter = new DecimalConverter(new NumberFormatInfo(), NumberStyles.Float);
        _dateTimeConverter = new DateTimeConverter("dd/MM/yyyy hh:mm tt");
        
        MapUsing((entity, values) =>
        {
            try
            {
                // Takes the trimmed text after the first '#' in column 3, so "Order # 12345 "
                // gives "12345". A token without '#' throws on the index. The exception is caught,
                // printed to the console, and reported as a failed row by returning false.
                entity.OrderId = values.Tokens[3].Split("#")[1].Trim();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        });
    }
}

/// <summary>
/// Service-order export: maps one spreadsheet row to a new work with contacts, times, one job item
/// template and Issued status.
/// </summary>
public class WorkServiceOrderCsvMapper : CsvMapping<Work>
{
    private readonly DecimalConverter _decimalConverter;

    private readonly DateTimeConverter _dateTimeConverter;

    public WorkServiceOrderCsvMapper()
    {
        _decimalConverter = new DecimalConverter(new NumberFormatInfo(), NumberStyles.Float);
        // dd/MM/yyyy hh:mm tt => Invalid date and time format dd/MM/yyyy hh:mm a
        _dateTimeConverter = new DateTimeConverter("dd/MM/yyyy HH:mm tt");
        
        MapProperty(0, x => x.OrderId);
        MapUsing((entity, values) =>
        {
            // Keeps the trimmed text after the first colon of column 2, so "Priority: P2" gives
            // "P2". The token must contain a colon, since nothing here catches the index
            // exception.
            entity.PriorityCode = values.Tokens[2].Split(":")[1].Trim();
            entity.WorkLocation = new WorkLocation() { Address = values.Tokens[7] };

            entity.WorkContactor = new WorkContactor()
            {
                Name = values.Tokens[8], Tel = values.Tokens[9],
                Type = nameof(WorkContactor)
            };
            entity.WorkHandler = new WorkHandler()
            {
                Name = values.Tokens[10], Tel = values.Tokens[11],
                Type = nameof(WorkHandler)
            };
            entity.SafetyIssues = values.Tokens[12];
            // The Boolean results are not checked, so a cell that fails to parse still yields a
            // mapped work. Its variable holds whatever the converter writes on failure.
            _dateTimeConverter.TryConvert(values.Tokens[17], out var issued);
            _dateTimeConverter.TryConvert(values.Tokens[18], out var onSite);
            _dateTimeConverter.TryConvert(values.Tokens[19], out var completion);
            _dateTimeConverter.TryConvert(values.Tokens[21], out var finalise);
            entity.WorkActualTime = new WorkActualTime()
            {
                Issued = issued, 
                Finalise = finalise
            };
            // The completion cell fills both the target completion time and the next-due
            // completing date.
            entity.WorkTargetTime = new WorkTargetTime()
            {
                OnSite = onSite, 
                Completion = completion
            };
            entity.WorkDueNext = new WorkDueNext()
            {
                CompletingDate = completion
            };
            
            decimal quantity = default;
            //JobItemTemplate
            try {
                // If the conversion throws, quantity keeps its default of 0 and only the exception
                // message is printed.
                _decimalConverter.TryConvert(values.Tokens[25], out quantity);
            } catch (Exception e) {
                Console.WriteLine(e.Message);
            }

            // Strips the "Location:" label and all spaces, so "Location: Back Yard" becomes
            // "BackYard" before a case-sensitive enum parse. A null cell becomes an empty string
            // and falls back below.
            var locStr = (values.Tokens[27] ?? string.Empty).Replace("Location:", "").Replace(" ", "").Trim();
            if(!Enum.TryParse<Location>(locStr, out var location))
            {
                // Unrecognised or empty locations default to SelectLocation.
                location = Location.SelectLocation;
            }
            entity.JobItemTemplate = new JobItemTemplate
            {
                TypeCode = values.Tokens[24],
                Quantity = quantity,
                Content = values.Tokens[26],
                Location = location
            };
            // Every row mapped here starts as an Issued work.
            entity.WorkStatus = new WorkStatus()
            {
                WorkType = WorkType.Issued
            };

            return true;
        });
        
        MapProperty(13, x => x.AllContacts);
        MapProperty(22, x => x.WorkContent);
    }
}
