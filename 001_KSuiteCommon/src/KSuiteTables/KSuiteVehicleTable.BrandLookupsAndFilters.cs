using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace KSuiteTables
{
    /// <summary>
    /// Вытаскивает таблицу авто из файла
    /// </summary>
    public partial class KSuiteVehicleTable : KSuiteTables
    {
        /// <summary>
        /// Словарь для сопоставления SQL запроса и номера из TypeCombo
        /// </summary>
        public static Dictionary<int, string> VehicleType = new Dictionary<int, string>()
        {
            { 1, "Car" }
            , { 2, "Bike" }
            , { 3, "Truck" }
            , { 4, "Tractor" }
            , { 5, "Boat" }
        };


        /// <summary>
        /// Получить список всех моделей, которые производили бренды
        /// </summary>
        /// <param name="Brand">Бренд</param>
        /// <returns>Список моделей</returns>
        public List<s_VehicleData> GetModelsByBrand(string Brand)
        {
            // Distinct keys on Model, ModelGeneration, ModelCode and ModelType only, so Brand is
            // ignored and each survivor is the first record met for that combination, which keeps
            // the other fields of that record.
            VehiclesModelFilter VHF = new VehiclesModelFilter();

            // A null or empty brand returns one record per model combination across every brand,
            // so the same model name can appear more than once if it varies in generation, code or
            // type.
            if (string.IsNullOrEmpty(Brand))
            {
                return RecordList
                    .Distinct(VHF)
                    .OrderBy(x => x.Model)
                    .ToList();
            }
            else
            {
                // Brand matching ignores case, but the Distinct comparer that follows compares
                // with default string equality, so it is case-sensitive.
                return RecordList
                     .Where(x => x.Brand.Equals(Brand, scIgnore))
                     .Distinct(VHF)
                     .OrderBy(x => x.Model)
                     .ToList();
            }
        }

        /// <summary>
        /// Получить список версий модели по выбранным полям
        /// </summary>
        /// <param name="Brand">Бренд</param>
        /// <param name="Model">Модель</param>
        /// <param name="ModelGeneration">Поколение</param>
        /// <param name="ModelCode">Код двигателя</param>
        /// <param name="ModelType">Модификация</param>
        /// <param name="Fuel">Топливо</param>
        /// <param name="EcuType">ISO-15031-3</param>
        /// <returns>Список версий</returns>
        public List<s_VehicleData> GetVersion(string Brand, string Model, string ModelGeneration, string ModelCode, 
                                              string ModelType, string Fuel, string EcuType)
        {
            // Every field must match, so an empty string matches only records whose field is also
            // empty; a null record field throws.
            return RecordList
                .Where(x => x.Brand.Equals(Brand, scIgnore)
                    && x.Model.Equals(Model, scIgnore)
                    && x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                    && x.ModelCode.Equals(ModelCode, scIgnore)
                    && x.ModelType.Equals(ModelType, scIgnore)
                    && x.Fuel.Equals(Fuel, scIgnore)
                    && x.ECUType.Equals(EcuType, scIgnore)
                    )
                .ToList();
        }

        /// <summary>
        /// Получить список топлива
        /// </summary>
        /// <param name="Brand">Бренд</param>
        /// <param name="Model">Модель</param>
        /// <param name="ModelGeneration">Поколение</param>
        /// <param name="ModelCode">Код двигателя</param>
        /// <param name="ModelType">Модификация</param>
        /// <returns>Список топлива</returns>
        public List<string> GetFuels(string Brand, string Model, string ModelGeneration, string ModelCode, string ModelType)
        {
            // Distinct here uses default string equality, so fuels differing only in case stay as
            // separate entries.
            return RecordList
                .Where(x => x.Brand.Equals(Brand, scIgnore)
                    && x.Model.Equals(Model, scIgnore)
                    && x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                    && x.ModelCode.Equals(ModelCode, scIgnore)
                    && x.ModelType.Equals(ModelType, scIgnore)
                    )
                .Select(x => x.Fuel)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Получить список ЭБУ
        /// </summary>
        /// <param name="Brand">Бренд</param>
        /// <param name="Model">Модель</param>
        /// <param name="ModelGeneration">Поколение</param>
        /// <param name="ModelCode">Код двигателя</param>
        /// <param name="ModelType">Модификация</param>
        /// <param name="Fuel">Топливо</param>
        /// <returns>Список ЭБУ</returns>
        public List<string> GetEcuType(string Brand, string Model, string ModelGeneration, string ModelCode,
                                      string ModelType, string Fuel)
        {
            // Like GetFuels, the list is neither sorted nor case-folded, and its order follows
            // RecordList.
            return RecordList
                .Where(x => x.Brand.Equals(Brand, scIgnore)
                    && x.Model.Equals(Model, scIgnore)
                    && x.ModelGeneration.Equals(ModelGeneration, scIgnore)
                    && x.ModelCode.Equals(ModelCode, scIgnore)
                    && x.ModelType.Equals(ModelType, scIgnore)
                    && x.Fuel.Equals(Fuel, scIgnore)
                    )
                .Select(x => x.ECUType)
                .Distinct()
                .ToList();
        }


        /// <summary>
        /// Получить список всех фильтров KTAG
        /// </summary>
        /// <returns>Список всех фильтров KTAG в алфавитном порядке</returns>
        public List<string> GetAllKTagModeLabel()
        {
            // Labels are sorted with the default culture-aware string order, not by Id.
            return KtagModes
                .Select(x => x.Label)
                .OrderBy(x => x)
                .ToList();
        }

        /// <summary>
        /// Получить ярлык фильтра
        /// </summary>
        /// <param name="Id">Id фильтра</param>
        /// <returns>Название фильтра</returns>
        public string GetKTagModeFiltroFromId(int Id)
        {
            // First throws InvalidOperationException when no mode has this Id.
            return KtagModes
                .First(x => x.Id == Id)
                .Label;
        }

        /// <summary>
        /// Отфильтровать таблицу по типу
        /// </summary>
        /// <param name="VehicleId">Тип ТС из TypeCombo</param>
        /// <returns>Новая таблица</returns>
        public KSuiteVehicleTable FilterByVehicleId(int VehicleId)
        {
            // The filter works on a copy made from this table, so this table's RecordList is left
            // unchanged.
            var NVT = new KSuiteVehicleTable(this);
            // The indexer throws KeyNotFoundException for an id outside 1 to 5, and the type name
            // is compared exactly, with case kept.
            NVT.RecordList = NVT.RecordList.Where(vd => (vd.VehicleType == KSuiteVehicleTable.VehicleType[VehicleId])).ToList();
            return NVT;
        }


        /// <summary>
        /// Отфильтровать таблицу по фильтру
        /// </summary>
        /// <param name="KtagModeId">Фильтр KTAG</param>
        /// <returns>Новая таблица</returns>
        public KSuiteVehicleTable FilterByModeId(int KtagModeId)
        {
            // Filtering is by label rather than by Id, so records are grouped through the text in
            // KTAGGroup.
            var NVT = new KSuiteVehicleTable(this);
            // An unknown KtagModeId throws here before any filtering is done.
            string Filtro = KtagModes
                            .First(x => x.Id.Equals(KtagModeId))
                            .Label;
            // An exact, case-sensitive comparison; a group stored with different case is dropped.
            NVT.RecordList = NVT.RecordList.Where(vd => (vd.KTAGGroup == Filtro)).ToList();
            return NVT;
        }
    }

    /// <summary>
    /// Помогает отсеить нежелательные результаты при помощи интерфейса Distinct
    /// </summary>
    class VehiclesModelFilter : IEqualityComparer<s_VehicleData>
    {
        /// <summary>
        /// Проверяет соответствует ли запись модели + поколение + двигатель + модификация
        /// </summary>
        /// <param name="First">Первая запись</param>
        /// <param name="Second">Вторая запись</param>
        /// <returns>Правда - если запись соответствует всем критериям</returns>
        public bool Equals(s_VehicleData First, s_VehicleData Second)
        {
            // Fields are compared case-sensitively and a null Model on the first record throws, so
            // both records must have all four fields set.
            return ((First.Model.Equals(Second.Model))
                    && (First.ModelGeneration.Equals(Second.ModelGeneration))
                    && (First.ModelCode.Equals(Second.ModelCode))
                    && (First.ModelType.Equals(Second.ModelType))
                   );
        }

        /// <summary>
        /// Получить хеш записи
        /// </summary>
        /// <param name="Value">Запись</param>
        public int GetHashCode(s_VehicleData Value)
        {
            // The sum is unchecked and wraps on overflow; it agrees with Equals because equal
            // fields give equal hashes.
            return (Value.Model.GetHashCode() + Value.ModelGeneration.GetHashCode() +
                    Value.ModelCode.GetHashCode() + Value.ModelType.GetHashCode()
                   );
        }
    }
}
