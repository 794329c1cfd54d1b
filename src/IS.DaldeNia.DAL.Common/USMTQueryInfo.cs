/*
 * Turns an XML information message into readable text and records what it reports through
 * USMTQueryInfoForOperation. ResponseTextInformationMessage deserializes the XML into T_Message
 * and dispatches on the type of its Item to ResultTextI01, ResultTextI02 or ResultTextI03. The I01
 * and I02 handlers walk every body element. For each section present they append a long text and a
 * short text, copy the same fields into a fresh operation object, and then hand that object to
 * USMTQueryInfoForOperation. Each handler reports the resulting id through object_id and wraps any
 * failure in an ApplicationException that keeps the original as its inner exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using IS.DaldeNia.DAL.Common.USMT;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// No fields are declared here; each call works only on its own local objects, so calls share
    /// no state through this class.
    /// </summary>
    public class USMTQueryInfo : PlatformUSMTQueryInfo
    {
        #region i01
        /// <summary>
        /// Builds the long text, which is returned, and the short text from all body elements,
        /// appending each element's sections in order. It creates a checkup operation for each
        /// element whose inspection date is given. object_id ends as the id from the last such
        /// creation, or null when none was created. A null or empty body yields empty strings and a
        /// null id.
        /// </summary>
        public String ResultTextI01(T_I01Body[] body, out String resultShortText, out Int64? object_id)
        {
            String resultText = string.Empty;
            resultShortText = string.Empty;
            object_id = null;
            // Anything thrown while formatting or while creating the operation is caught below and
            // rethrown as ApplicationException, so callers see one exception type with the cause
            // attached.
            try
            {
                if (body != null)
                {
                    // Texts accumulate across elements: the second element's sections are appended
                    // directly after the first element's.
                    foreach (T_I01Body b in body)
                    {
                        // A new object per body element keeps one element's fields from leaking
                        // into the next element's operation.
                        USMTCheckupOperationCar garage_object = new USMTCheckupOperationCar();
                        #region Информация о техническом осмотре, пройденном не по месту постоянной регистрации

                        // Sections are independent: an element may carry inspection data, vehicle
                        // data, both or neither, and each section that is present adds its own
                        // text and fields.
                        if (b.TechnicalInspectionInformation != null)
                        {
                            // Optional parts appear only when their reference value is non-null or
                            // their Specified flag is true. This follows the XmlSerializer
                            // convention where the flag tells whether a value-type element was
                            // present. For example, with the inspection passed and no date, the
                            // section is the header, a blank line, the tab-indented "Прошла
                            // технический осмотр: Да" line and two line breaks.
                            resultText += String.Format("Информация о техническом осмотре, пройденном не по месту постоянной регистрации:" + Environment.NewLine +
                                                                    Environment.NewLine +
                                                                    "\tПрошла технический осмотр: {0}{1}{2}{3}{4}{5}{6}{7}{8}" + Environment.NewLine + Environment.NewLine,
                                                                    b.TechnicalInspectionInformation.IS_PASSED_TECHNICAL_INSPECTION ? "Да" : "Нет",
                                                                    b.TechnicalInspectionInformation.INSPECTION_DATESpecified ? String.Format(Environment.NewLine + "\tДата технического осмотра: {0:dd.MM.yyyy}", b.TechnicalInspectionInformation.INSPECTION_DATE) : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_AGENCY != null ? Environment.NewLine + "\tОрган, проводивший технический осмотр: " + b.TechnicalInspectionInformation.INSPECTION_AGENCY : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_REGION_CODE != null ? Environment.NewLine + "\tКод субъекта РФ, где проводился технический осмотр: " + b.TechnicalInspectionInformation.INSPECTION_REGION_CODE : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство технического осмотра:" + Environment.NewLine + "\t\tСерия: " + b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_SERIES : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_NUMBER : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_VALIDITYSpecified ? String.Format(Environment.NewLine + "\t\tСрок действия: {0:dd.MM.yyyy}", b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_VALIDITY) : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_ACT_NUMBER != null ? Environment.NewLine + "\tАкт технического осмотра:" + Environment.NewLine + "\t\tНомер: " + b.TechnicalInspectionInformation.INSPECTION_ACT_NUMBER : "",
                                                                    b.TechnicalInspectionInformation.INSPECTION_ACT_DATESpecified ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.TechnicalInspectionInformation.INSPECTION_ACT_DATE) : "");
                            // The short text keeps only the pass flag and, when flagged present,
                            // the inspection date, with no blank line after the header.
                            resultShortText += String.Format("Информация о техническом осмотре:" + System.Environment.NewLine +
                                                                      "\tПрошла технический осмотр: {0}{1}" + System.Environment.NewLine,
                                                                      b.TechnicalInspectionInformation.IS_PASSED_TECHNICAL_INSPECTION ? "Да" : "Нет",
                                                                      b.TechnicalInspectionInformation.INSPECTION_DATESpecified ? String.Format(Environment.NewLine + "\tДата технического осмотра: {0:dd.MM.yyyy}", b.TechnicalInspectionInformation.INSPECTION_DATE) : "");
                            // The pass flag is a plain bool and is copied unconditionally. The
                            // dates are copied only when flagged present, so otherwise they keep
                            // the object's initial values.
                            garage_object.IsPassedTechnicalInspection = b.TechnicalInspectionInformation.IS_PASSED_TECHNICAL_INSPECTION;
                            if (b.TechnicalInspectionInformation.INSPECTION_DATESpecified)
                            {
                                garage_object.InspectionDate = b.TechnicalInspectionInformation.INSPECTION_DATE;
                            }
                            garage_object.InspectionAgency = b.TechnicalInspectionInformation.INSPECTION_AGENCY;
                            garage_object.InspectionRegionCode = b.TechnicalInspectionInformation.INSPECTION_REGION_CODE;
                            garage_object.InspectionCertificateSeries = b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_SERIES;
                            garage_object.InspectionCertificateNumber = b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_NUMBER;
                            if (b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_VALIDITYSpecified)
                            {
                                garage_object.InspectionCertificateValidity = b.TechnicalInspectionInformation.INSPECTION_CERTIFICATE_VALIDITY;
                            }
                            garage_object.InspectionActNumber = b.TechnicalInspectionInformation.INSPECTION_ACT_NUMBER;
                            if (b.TechnicalInspectionInformation.INSPECTION_ACT_DATESpecified)
                            {
                                garage_object.InspectionActDate = b.TechnicalInspectionInformation.INSPECTION_ACT_DATE;
                            }
                        }
                        #endregion
                        #region Информация о самоходной технике и прицепах, состоящих на постоянном учёте по месту направления сообщения

                        // Vehicle data fills the same operation object, so a checkup created below
                        // carries both sections when both are present.
                        if (b.VehicleInformation != null)
                        {
                            // Here the blank line after the header comes only from
                            // NUM_DOC_REGIONAL. When that field is null, the first non-empty field
                            // follows the header after a single line break, and no line break
                            // closes the section.
                            resultText += String.Format("Информация о самоходной технике и прицепах, состоящих на постоянном учёте по месту направления сообщения:" +
                                                                    "{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                                                    b.VehicleInformation.NUM_DOC_REGIONAL != null ? Environment.NewLine + Environment.NewLine + "\tНомер заголовка документа региональный: " + b.VehicleInformation.NUM_DOC_REGIONAL : "",
                                                                    b.VehicleInformation.NUM_DOC_ADDITIONAL != null ? Environment.NewLine + "\tНомер заголовка документа дополнительный: " + b.VehicleInformation.NUM_DOC_ADDITIONAL : "",
                                                                    b.VehicleInformation.NUM_DOC_FEDERAL != null ? Environment.NewLine + "\tФедеральный номер заголовка документа: " + b.VehicleInformation.NUM_DOC_FEDERAL : "",
                                                                    b.VehicleInformation.VIN != null ? Environment.NewLine + "\tЗаводской номер машины (рамы) или VIN: " + b.VehicleInformation.VIN : "",
                                                                    b.VehicleInformation.ENGINE_NUMBER != null ? Environment.NewLine + "\tНомер двигателя: " + b.VehicleInformation.ENGINE_NUMBER : "",
                                                                    b.VehicleInformation.CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство о регистрации:" + Environment.NewLine + "\t\tСерия: " + b.VehicleInformation.CERTIFICATE_SERIES : "",
                                                                    b.VehicleInformation.CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.VehicleInformation.CERTIFICATE_NUMBER : "",
                                                                    b.VehicleInformation.CERTIFICATE_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.VehicleInformation.CERTIFICATE_DATE) : "",
                                                                    b.VehicleInformation.CERTIFICATE_AGENCY != null ? Environment.NewLine + "\t\tОрган, выдавший свидетельство о регистрации: " + b.VehicleInformation.CERTIFICATE_AGENCY : "");
                            // The short text repeats only the registration certificate details.
                            resultShortText += String.Format("Информация об автомобиле:{0}{1}{2}{3}",
                                                                     b.VehicleInformation.CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство о регистрации:" + Environment.NewLine + "\t\tСерия: " + b.VehicleInformation.CERTIFICATE_SERIES : "",
                                                                     b.VehicleInformation.CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.VehicleInformation.CERTIFICATE_NUMBER : "",
                                                                     b.VehicleInformation.CERTIFICATE_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.VehicleInformation.CERTIFICATE_DATE) : "",
                                                                     b.VehicleInformation.CERTIFICATE_AGENCY != null ? Environment.NewLine + "\t\tОрган, выдавший свидетельство о регистрации: " + b.VehicleInformation.CERTIFICATE_AGENCY : "");
                            garage_object.NumDocRegional = b.VehicleInformation.NUM_DOC_REGIONAL;
                            garage_object.NumDocAdditional = b.VehicleInformation.NUM_DOC_ADDITIONAL;
                            garage_object.NumDocFederal = b.VehicleInformation.NUM_DOC_FEDERAL;
                            garage_object.VIN = b.VehicleInformation.VIN;
                            garage_object.EngineNumber = b.VehicleInformation.ENGINE_NUMBER;
                            garage_object.CertificateSeries = b.VehicleInformation.CERTIFICATE_SERIES;
                            garage_object.CertificateNumber = b.VehicleInformation.CERTIFICATE_NUMBER;
                            // CERTIFICATE_DATE has no Specified flag; the texts treat
                            // default(DateTime) as absent, but the value is copied to the object
                            // as is.
                            garage_object.CertificateDate = b.VehicleInformation.CERTIFICATE_DATE;
                            garage_object.CertificateAgency = b.VehicleInformation.CERTIFICATE_AGENCY;
                        }
                        #endregion
                        // In this method InspectionDate is assigned only when the inspection
                        // section carries a flagged date, so only such elements create a checkup
                        // operation.
                        if (garage_object.InspectionDate.HasValue)
                        {
                            // A fresh USMTQueryInfoForOperation is made for each creation. When
                            // several elements qualify, each creates its own operation and
                            // object_id keeps the last id.
                            object_id = new USMTQueryInfoForOperation().CreateCheckupOperation(garage_object);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The wrapper message is the fixed text followed directly by the full message of
                // the caught exception, and the original is kept as InnerException.
                throw new ApplicationException("Возникла ошибка при получение информационного сообщения УСМТ \"Информация о техническом осмотре, пройденном не по месту постоянной регистрации\"." + ExceptionHelper.GetFullMessage(exc), exc);
            }
            // Only the long text is returned; the short text and the id leave through the out
            // parameters, even when they stayed empty or null.
            return resultText;
        }

        #endregion

        #region i03
        /// <summary>
        /// Entry point for one XML answer or information message. It dispatches on the deserialized
        /// item type and replaces an empty long text from the chosen handler with a fixed no-data
        /// text. resultShortText and object_id are whatever that handler set.
        /// </summary>
        public string ResponseTextInformationMessage(string resultXml, out string resultShortText, out long? object_id)
        {
            // This text is used only for an item of an unrecognized type; deserialization failures
            // surface as the serializer's own exception instead.
            string error = "Не удалось прочитать ответ на запрос или информационное сообщение из МСХ. Возможно допущены ошибки в ответе";
            resultShortText = string.Empty;
            object_id = null;
            XmlSerializer ser = new XmlSerializer(typeof(T_Message));
            StringReader reader = new StringReader(resultXml);
            // XmlSerializer throws InvalidOperationException when the XML does not match
            // T_Message, and that exception reaches the caller unwrapped.
            T_Message answer = (T_Message)ser.Deserialize(reader);
            string result = string.Empty;
            // Each branch casts to the matched message type and passes its Body to the handler for
            // that type, which overwrites resultShortText and object_id.
            if (answer.Item is T_I01)
            {
                T_I01 _data = (T_I01)answer.Item;
                result = ResultTextI01(_data.Body, out resultShortText, out object_id);
            }
            else if (answer.Item is T_I02)
            {
                T_I02 _data = (T_I02)answer.Item;
                result = ResultTextI02(_data.Body, out resultShortText, out object_id);
            }
            else if (answer.Item is T_I03)
            {
                T_I03 _data = (T_I03)answer.Item;
                result = ResultTextI03(_data.Body, out resultShortText, out object_id);
            }
            else
            {
                // An item of any other type, including a null Item, ends up here.
                throw new ApplicationException(error);
            }
            // An empty long text, for example from a null body or from elements without sections,
            // becomes the no-data text; the short text stays as the handler left it.
            if (string.IsNullOrEmpty(result))
            {
                result += "Данные отсутствуют.";
            }
            return result;
        }
        #endregion

        #region i02
        /// <summary>
        /// Builds the texts for a deregistration message from all body elements. Unlike
        /// ResultTextI01, every element, with or without sections, is passed to
        /// FindCarForDeregistration, and object_id takes the Id left on the last element's object.
        /// </summary>
        public String ResultTextI02(T_I02Body[] body, out String resultShortText, out Int64? object_id)
        {
            String resultText = string.Empty;
            resultShortText = string.Empty;
            object_id = null;
            try
            {
                // With a null body nothing is looked up, and the method returns an empty text with
                // a null id.
                if (body != null)
                {
                    foreach (T_I02Body b in body)
                    {
                        // A fresh object per element means vehicle and new-registration data from
                        // different elements never mix.
                        USMTCarDeregistrationOperation garage_object = new USMTCarDeregistrationOperation();
                        #region Информация об автомобиле

                        if (b.VehicleInformation != null)
                        {
                            // Same field layout as the vehicle section in ResultTextI01, except
                            // that a line break closes the section here, so the next section
                            // starts on its own line.
                            resultText += String.Format("Информация об автомобиле:{0}{1}{2}{3}{4}{5}{6}{7}{8}" + Environment.NewLine,
                                                                    b.VehicleInformation.NUM_DOC_REGIONAL != null ? Environment.NewLine + Environment.NewLine + "\tНомер заголовка документа региональный: " + b.VehicleInformation.NUM_DOC_REGIONAL : "",
                                                                    b.VehicleInformation.NUM_DOC_ADDITIONAL != null ? Environment.NewLine + "\tНомер заголовка документа дополнительный: " + b.VehicleInformation.NUM_DOC_ADDITIONAL : "",
                                                                    b.VehicleInformation.NUM_DOC_FEDERAL != null ? Environment.NewLine + "\tФедеральный номер заголовка документа: " + b.VehicleInformation.NUM_DOC_FEDERAL : "",
                                                                    b.VehicleInformation.VIN != null ? Environment.NewLine + "\tЗаводской номер машины (рамы) или VIN: " + b.VehicleInformation.VIN : "",
                                                                    b.VehicleInformation.ENGINE_NUMBER != null ? Environment.NewLine + "\tНомер двигателя: " + b.VehicleInformation.ENGINE_NUMBER : "",
                                                                    b.VehicleInformation.CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство о регистрации:" + Environment.NewLine + "\t\tСерия: " + b.VehicleInformation.CERTIFICATE_SERIES : "",
                                                                    b.VehicleInformation.CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.VehicleInformation.CERTIFICATE_NUMBER : "",
                                                                    b.VehicleInformation.CERTIFICATE_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.VehicleInformation.CERTIFICATE_DATE) : "",
                                                                    b.VehicleInformation.CERTIFICATE_AGENCY != null ? Environment.NewLine + "\t\tОрган, выдавший свидетельство о регистрации: " + b.VehicleInformation.CERTIFICATE_AGENCY : "");
                            // The short text again keeps only the certificate details of the
                            // vehicle.
                            resultShortText += String.Format("Информация об автомобиле:{0}{1}{2}{3}",
                                                                     b.VehicleInformation.CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство о регистрации:" + Environment.NewLine + "\t\tСерия: " + b.VehicleInformation.CERTIFICATE_SERIES : "",
                                                                     b.VehicleInformation.CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.VehicleInformation.CERTIFICATE_NUMBER : "",
                                                                     b.VehicleInformation.CERTIFICATE_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.VehicleInformation.CERTIFICATE_DATE) : "",
                                                                     b.VehicleInformation.CERTIFICATE_AGENCY != null ? Environment.NewLine + "\t\tОрган, выдавший свидетельство о регистрации: " + b.VehicleInformation.CERTIFICATE_AGENCY : "");
                            garage_object.NumDocRegional = b.VehicleInformation.NUM_DOC_REGIONAL;
                            garage_object.NumDocAdditional = b.VehicleInformation.NUM_DOC_ADDITIONAL;
                            garage_object.NumDocFederal = b.VehicleInformation.NUM_DOC_FEDERAL;
                            garage_object.VIN = b.VehicleInformation.VIN;
                            garage_object.EngineNumber = b.VehicleInformation.ENGINE_NUMBER;
                            garage_object.CertificateSeries = b.VehicleInformation.CERTIFICATE_SERIES;
                            garage_object.CertificateNumber = b.VehicleInformation.CERTIFICATE_NUMBER;
                            // The date is copied even when it is default(DateTime), which the
                            // texts omit.
                            garage_object.CertificateDate = b.VehicleInformation.CERTIFICATE_DATE;
                            garage_object.CertificateAgency = b.VehicleInformation.CERTIFICATE_AGENCY;
                        }

                        #endregion
                        #region Новая регистрационная информация

                        // New registration data goes into the ...New fields, so it does not
                        // overwrite the current certificate fields copied above.
                        if (b.NewRegistrationInformation != null)
                        {
                            // REGISTRATION_DATE and CERTIFICATE_DATE count as absent when they
                            // equal default(DateTime). The section ends with two line breaks, and
                            // a blank line follows the header only when the region code is
                            // present.
                            resultText += String.Format("Новая регистрационная информация:{0}{1}{2}{3}{4}{5}{6}" + Environment.NewLine + Environment.NewLine,
                                                                    b.NewRegistrationInformation.REGISTRATION_REGION_CODE != null ? Environment.NewLine + Environment.NewLine + "\tКод субъекта РФ, в котором была осуществлена постановка на учёт: " + b.NewRegistrationInformation.REGISTRATION_REGION_CODE : "",
                                                                    b.NewRegistrationInformation.REGISTRATION_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\tДата постановки на учёт: {0:dd.MM.yyyy}", b.NewRegistrationInformation.REGISTRATION_DATE) : "",
                                                                    b.NewRegistrationInformation.REGISTRATION_ACTION != null ? Environment.NewLine + "\tПоследнее регистрационное действие: " + b.NewRegistrationInformation.REGISTRATION_ACTION : "",
                                                                    b.NewRegistrationInformation.CERTIFICATE_SERIES != null ? Environment.NewLine + "\tСвидетельство о регистрации техники, поставленной на учёт:" + Environment.NewLine + "\t\tСерия: " + b.NewRegistrationInformation.CERTIFICATE_SERIES : "",
                                                                    b.NewRegistrationInformation.CERTIFICATE_NUMBER != null ? Environment.NewLine + "\t\tНомер: " + b.NewRegistrationInformation.CERTIFICATE_NUMBER : "",
                                                                    b.NewRegistrationInformation.CERTIFICATE_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\t\tДата: {0:dd.MM.yyyy}", b.NewRegistrationInformation.CERTIFICATE_DATE) : "",
                                                                    b.NewRegistrationInformation.CERTIFICATE_AGENCY != null ? Environment.NewLine + "\t\tОрган, выдавший свидетельство: " + b.NewRegistrationInformation.CERTIFICATE_AGENCY : "");
                            // The short text keeps the region code, the registration date and the
                            // last action, and ends with one line break.
                            resultShortText += String.Format("Новая регистрационная информация:{0}{1}{2}" + Environment.NewLine,
                                                                      b.NewRegistrationInformation.REGISTRATION_REGION_CODE != null ? Environment.NewLine + Environment.NewLine + "\tКод субъекта РФ, в котором была осуществлена постановка на учёт: " + b.NewRegistrationInformation.REGISTRATION_REGION_CODE : "",
                                                                      b.NewRegistrationInformation.REGISTRATION_DATE != default(DateTime) ? String.Format(Environment.NewLine + "\tДата постановки на учёт: {0:dd.MM.yyyy}", b.NewRegistrationInformation.REGISTRATION_DATE) : "",
                                                                      b.NewRegistrationInformation.REGISTRATION_ACTION != null ? Environment.NewLine + "\tПоследнее регистрационное действие: " + b.NewRegistrationInformation.REGISTRATION_ACTION : "");
                            garage_object.RegistrationRegionCode = b.NewRegistrationInformation.REGISTRATION_REGION_CODE;
                            // Dates are copied as is, so a default(DateTime) that the text left
                            // out still reaches the object.
                            garage_object.RegistrationDate = b.NewRegistrationInformation.REGISTRATION_DATE;
                            garage_object.RegistrationAction = b.NewRegistrationInformation.REGISTRATION_ACTION;
                            garage_object.CertificateSeriesNew = b.NewRegistrationInformation.CERTIFICATE_SERIES;
                            garage_object.CertificateNumberNew = b.NewRegistrationInformation.CERTIFICATE_NUMBER;
                            garage_object.CertificateDateNew = b.NewRegistrationInformation.CERTIFICATE_DATE;
                            garage_object.CertificateAgencyNew = b.NewRegistrationInformation.CERTIFICATE_AGENCY;
                        }

                        #endregion
                        // Runs even when neither section was present; in that case the object
                        // carries only its initial values.
                        new USMTQueryInfoForOperation().FindCarForDeregistration(garage_object);
                        // object_id is read after the lookup, so it reflects whatever Id the
                        // lookup left on the object. Each element overwrites it, so the last one
                        // wins.
                        object_id = garage_object.Id;
                    }
                }
            }
            catch (Exception exc)
            {
                // The wrapping matches ResultTextI01: the fixed text plus the full message of the
                // cause, with the original kept as InnerException.
                throw new ApplicationException("Возникла ошибка при получение информационного сообщения УСМТ \"Информация о необходимости снятия с учёта техники\"." + ExceptionHelper.GetFullMessage(exc), exc);
            }
            return resultText;
        }
        #endregion
    }
}
