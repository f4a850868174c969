/*
 * Serves blobs from the file service as HTTP downloads. A single blob is returned by name. Several
 * blobs can also be packed into a zip built in memory, using the file names the work service lists
 * for a work and group key or target. A last endpoint writes a work's non-imported job codes to
 * CSV.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using CsvHelper;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.Mvc;
using Works.Dispatcher.File;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Controllers
{
    public class FileController : AbpController
    {
        private IFileAppService _fileAppService;
        private IWorkAppService _workAppService;

        public FileController(IFileAppService fileAppService,
            IWorkAppService workAppService)
        {
            _fileAppService = fileAppService;
            _workAppService = workAppService;
        }

        [HttpGet]
        [Route("download/{fileName}")]
        public async Task<IActionResult> DownloadAsync(string fileName)
        {
            var blob = await _fileAppService.GetBlobAsync(new GetBlobRequestDto { Name = fileName });

            return File(blob.Content, "application/octet-stream", blob.Name);
        }

        [HttpGet]
        [Route("download/group")]
        public async Task<IActionResult> DownloadGroupAsync([FromQuery] string workId, [FromQuery] string groupKey)
        {
            var fileNames = await _workAppService.GetFileNamesByGroupKey(workId, groupKey);
            // If shipTo is null, the name falls back to "No Address". If no files are listed, both
            // values stay empty strings and the name becomes "-.zip".
            var (content, orderId, shipTo) = await GetCompressedFileData(fileNames);

            return File(content, "application/zip", $"{orderId}-{(shipTo ?? "No Address")}.zip");
        }

        [HttpGet]
        [Route("downloadAll/")]
        public async Task<IActionResult> DownloadAllAsync([FromQuery] string workId, [FromQuery] string target)
        {
            var fileNames = await _workAppService.GetFileNames(workId, target);
            var (content, orderId, shipTo) = await GetCompressedFileData(fileNames);

            return File(content, "application/zip", $"{orderId}-{(shipTo ?? "No Address")}.zip");
        }

        /// <summary>
        /// Each tuple holds a blob name, its order id and its ship-to. The returned order id and
        /// ship-to are the ones read from these tuples.
        /// </summary>
        private async Task<(byte[], string, string?)> GetCompressedFileData(IEnumerable<(string, string, string?)> fileNames)
        {
            using var ms = new MemoryStream();
            await using var zipStream = new ZipOutputStream(ms);
            zipStream.SetLevel(Deflater.BEST_COMPRESSION);

            var orderId = string.Empty;
            string? shipTo = string.Empty;

            // Each pass overwrites orderId and shipTo, so the returned pair comes from the last
            // listed file.
            foreach (var (fileName, fileOrderId, fileShipTo) in fileNames)
            {
                orderId = fileOrderId;
                shipTo = fileShipTo;
                // Path.GetFileName drops any directory part, so every entry sits at the zip root.
                // Two names with the same final segment give two entries with the same name.
                var entry = new ZipEntry(Path.GetFileName(fileName))
                {
                    DateTime = DateTime.Now
                };
                await zipStream.PutNextEntryAsync(entry, default);
                var data = await _fileAppService.GetBlobAsync(new GetBlobRequestDto { Name = fileName });

                await zipStream.WriteAsync(data.Content, default);
            }

            // Finish writes the zip's central directory, which the archive needs before the bytes
            // are read. MemoryStream.ToArray still works after Close shuts the stream.
            zipStream.Finish();
            zipStream.Close();

            return (ms.ToArray(), orderId, shipTo);
        }

        [HttpGet]
        [Route("export/")]
        public async Task<IActionResult> ExportAsync([FromQuery] string workId)
        {
            var (codes, orderId) = await _workAppService.GetNonImportedJobs(workId);

            using var ms = new MemoryStream();
            await using var stream = new StreamWriter(ms);
            await using var writer = new CsvWriter(stream, CultureInfo.InvariantCulture, false);

            await writer.WriteRecordsAsync<ExportedJobCode>(codes);
            // Flushing moves the writer's buffered text into ms. Without it, ToArray could return
            // an empty or cut-off file.
            await stream.FlushAsync();

            return File(ms.ToArray(), "application/text", $"{orderId}-Non-Imported-Codes.csv");
        }
    }
}
