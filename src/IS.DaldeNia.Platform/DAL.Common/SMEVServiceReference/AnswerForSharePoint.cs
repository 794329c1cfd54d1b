using System.Runtime.Serialization;

namespace IS.DaldeNia.Platform.DAL.Common.SMEVServiceReference
{
    /// <summary>
    /// Ответ СМЭВ сервиса на создание начисления с портала
    /// </summary>
    [DataContract]
    public class AnswerForSharePoint
    {
    }
}
