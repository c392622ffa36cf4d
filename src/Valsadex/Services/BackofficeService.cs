/*
 * Maintains the stored post number rows. The whole set is replaced from a tab-separated file in
 * the application's Data folder. Lookups go by Kommunenavn, and a sorted list of distinct
 * Kommunenavn values is also available.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Services
{
    public class BackofficeService(IPostNumberRepository postNumberRepository)
    {
        // Tab-separated: Postnummer, Poststed, Kommunenummer, Kommunenavn.
        private static readonly string PostNumberFile = Path.Combine(AppContext.BaseDirectory, "Data", "postnumbers.tsv");

        public async Task UpdateAllPostNumbersFromFile()
        {
            // The whole file is parsed before anything is deleted. Blank or whitespace-only lines
            // are skipped, and a line with fewer than four tab fields throws
            // IndexOutOfRangeException, so the stored rows stay as they were.
            var postNumbers = File.ReadAllLines(PostNumberFile)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split('\t'))
                .Select(f => new PostNumber { Postnummer = f[0], Poststed = f[1], Kommunenummer = f[2], Kommunenavn = f[3] })
                .ToList();
            // Removes every existing row, then inserts the parsed list as a separate call.
            await postNumberRepository.Delete(x => true);
            await postNumberRepository.Add(postNumbers);
        }

        public Task<List<PostNumber>> GetPostNumbersByKommuneNavn(string kommunenavn)
        {
            // Exact, case-sensitive match on the stored Kommunenavn.
            return postNumberRepository.Find(x => x.Kommunenavn == kommunenavn);
        }

        public async Task<List<string>> GetKommuneNavnGrouped()
        {
            // Loads every row and reduces it in memory. Duplicates are removed, then names are
            // sorted with the default string comparer.
            return (await postNumberRepository.GetAll()).Select(x => x.Kommunenavn).Distinct().Order().ToList();
        }
    }
}
