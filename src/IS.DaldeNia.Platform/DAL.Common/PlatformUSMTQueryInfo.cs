namespace IS.DaldeNia.Platform.DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using IS.DaldeNia.Platform.Core.Common;
    using IS.DaldeNia.Platform.Core.Data;

    /// <summary>
    /// Разбор ответов и информационных сообщений ФГИС УСМТ
    /// </summary>
    public class PlatformUSMTQueryInfo
    {
        /// <summary>
        /// Текст квитанции или ответа УСМТ. Состояние берётся из элемента Status
        /// (без него - "Ошибка" при наличии элементов Error, иначе "Обработано успешно"),
        /// за ним следуют ошибки и остальные значения ответа; квитанция из одного состояния даёт ровно его текст
        /// </summary>
        /// <param name="shortText">Состояние и ошибки</param>
        public string ResponseText(string resultXml, ref string shortText)
        {
            var elements = XDocument.Parse(resultXml).Root.DescendantsAndSelf().ToList();
            var status = elements.Where(x => x.Name.LocalName == "Status").Select(x => x.Value.Trim()).FirstOrDefault();
            var errors = elements.Where(x => x.Name.LocalName == "Error").Select(x => x.Value.Trim()).ToList();
            var values = elements
                .Where(x => !x.HasElements && x.Name.LocalName != "Status" && x.Name.LocalName != "Error" && x.Value.Trim().Length > 0)
                .Select(x => "\t" + x.Name.LocalName + ": " + x.Value.Trim());
            if (status == null)
            {
                status = errors.Count > 0 ? "Ошибка" : "Обработано успешно";
            }
            shortText = errors.Count > 0 ? status + ": " + string.Join("; ", errors) : status;
            return string.Join(Environment.NewLine, new[] { status }.Concat(errors.Select(x => "\tОшибка: " + x)).Concat(values));
        }

        /// <summary>
        /// Текст информационного сообщения I03 (сведения не сохраняются, объекта нет)
        /// </summary>
        protected string ResultTextI03(T_I03Body[] body, out string resultShortText, out long? object_id)
        {
            var text = new List<string>();
            var shortText = new List<string>();
            foreach (var b in body ?? new T_I03Body[0])
            {
                if (b.MESSAGE_TEXT != null)
                {
                    text.Add("Сообщение: " + b.MESSAGE_TEXT);
                    shortText.Add(b.MESSAGE_TEXT);
                }
                var v = b.VehicleInformation;
                if (v != null)
                {
                    text.Add("Информация о технике:");
                    text.AddRange(new[]
                        {
                            Line("Номер заголовка документа региональный", v.NUM_DOC_REGIONAL),
                            Line("Номер заголовка документа дополнительный", v.NUM_DOC_ADDITIONAL),
                            Line("Федеральный номер заголовка документа", v.NUM_DOC_FEDERAL),
                            Line("Заводской номер машины (рамы) или VIN", v.VIN),
                            Line("Номер двигателя", v.ENGINE_NUMBER),
                            Line("Свидетельство о регистрации: серия", v.CERTIFICATE_SERIES),
                            Line("Свидетельство о регистрации: номер", v.CERTIFICATE_NUMBER),
                            Line("Свидетельство о регистрации: дата", v.CERTIFICATE_DATE != default(DateTime) ? v.CERTIFICATE_DATE.ToString("dd.MM.yyyy") : null),
                            Line("Орган, выдавший свидетельство о регистрации", v.CERTIFICATE_AGENCY)
                        }.Where(x => x != null));
                }
            }
            resultShortText = string.Join(Environment.NewLine, shortText);
            object_id = null;
            return string.Join(Environment.NewLine, text);
        }

        private static string Line(string name, string value)
        {
            return value == null ? null : "\t" + name + ": " + value;
        }

        /// <summary>
        /// Инспектор (с наименьшим Id) инспекции с данным кодом; null, если его нет
        /// </summary>
        public long? GetUser(int inspectorateCode)
        {
            using (var uow = new UnitOfWorkPlatform())
            {
                var inspectorate = new InspectorateDAO(uow).GetByCode(inspectorateCode);
                return inspectorate == null
                    ? null
                    : new InspectorDAO(uow).GetByInspectorateId(inspectorate.Id).OrderBy(x => x.Id).Select(x => (long?)x.Id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Запись УСМТ о ТО с теми же VIN, свидетельством о регистрации и датой осмотра (с заметкой, инспекцией
        /// и признаком операции из новой), либо новая запись, добавленная в контекст
        /// </summary>
        public USMTCheckupOperationCar FindUSMTCheckupOperationCar(USMTCheckupOperationCar checkup, UnitOfWorkBase uow)
        {
            var set = uow.DbSet<USMTCheckupOperationCar>();
            var existing = set.FirstOrDefault(x => x.VIN == checkup.VIN
                                                   && x.CertificateSeries == checkup.CertificateSeries
                                                   && x.CertificateNumber == checkup.CertificateNumber
                                                   && x.InspectionDate == checkup.InspectionDate);
            if (existing == null)
            {
                return set.Add(checkup);
            }
            existing.Note = checkup.Note;
            existing.HasOperation = existing.HasOperation || checkup.HasOperation;
            existing.Inspectorate_Id = checkup.Inspectorate_Id ?? existing.Inspectorate_Id;
            return existing;
        }
    }
}
