/*
 * Razor page model that takes a file name from the GET request and exposes it unchanged through
 * FileName for the page.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Microsoft.AspNetCore.Mvc;
using System.Net.NetworkInformation;
using Works.Dispatcher.Works;
using TinyCsvParser;
using System.Security.Cryptography.Xml;
using CsvHelper;

namespace Works.Dispatcher.Web.Pages.Works;

public class PDFViewer : AbpPageModel
{

    public string FileName { get; set; }
    public void OnGet(string fileName)
    {
        FileName = fileName;
    }
}
