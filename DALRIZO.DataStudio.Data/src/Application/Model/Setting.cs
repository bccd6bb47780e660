/*
 * Holds one named application setting as a row of the Setting table, read and upserted by
 * ApplicationRepository.
 */
using DALRIZO.DataStudio.DataAccess;

namespace DALRIZO.DataStudio.Data.Application.Model
{
    public class Setting
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

}
