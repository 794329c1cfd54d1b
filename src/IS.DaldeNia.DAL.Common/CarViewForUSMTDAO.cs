/*
 * Looks up rows of the vwCar view by a work number plus a series-and-number pair, and loads one
 * checkup operation with its related entities. Each lookup splits workNumber at its first slash
 * into sts and vin, clears parts that CarOperation.IsNotAggregateNumber rejects, and joins series
 * and number with a space into svr. A query on the split parts runs first where it applies, and a
 * query on the whole workNumber runs whenever the result is still empty. The overloads differ in
 * AND versus OR matching and in how archived rows are admitted.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Queries run through _unitOfWork, a member inherited from AbstractDAO rather than declared
    /// here.
    /// </summary>
    public class CarViewForUSMTDAO : AbstractDAO<CarView>
    {
        public CarViewForUSMTDAO(UnitOfWorkBase context): base(context)
        {
        }

        /// <summary>
        /// Получить запись по РНО и дате инспекции
        /// </summary>
        /// <param name="workNumber"></param>
        /// <param name="certificateSeries"></param>
        /// <param name="certificateNumber"></param>
        /// <param name="inspectionDate"></param>
        /// <returns></returns>
        public List<CarView> GetCarByWorkNumberAndSvr(string workNumber, string certificateSeries, string certificateNumber, DateTime inspectionDate)
        {
            List<CarView> list = new List<CarView>();
            string sts = string.Empty;
            string vin = string.Empty;
            // A null workNumber throws here. Only the first slash splits: "AB123/XYZ789" gives
            // index 5, sts "AB123" and vin "XYZ789" (length 12 - 5 - 1 = 6), while "/XYZ789" gives
            // an empty sts.
            if (workNumber.Contains("/"))
            {
                int index = workNumber.IndexOf("/");
                sts = workNumber.Substring(0, index);
                vin = workNumber.Substring(index + 1, workNumber.Length - index - 1);
                // Only vin is emptied here, so the pair query below is skipped and only the
                // fallback runs.
                if (CarOperation.IsNotAggregateNumber(vin))
                {
                    vin = string.Empty;
                }
            }
            else
            {
                // Without a slash, sts and vin stay empty; when the check rejects workNumber, the
                // fallback query receives an empty string.
                if (CarOperation.IsNotAggregateNumber(workNumber))
                {
                    workNumber = string.Empty;
                }
            }
            // Series "AA" and number "123456" give "AA 123456"; a null part formats as empty,
            // leaving a stray leading or trailing space.
            string svr = string.Format("{0} {1}", certificateSeries, certificateNumber);
            // The strict query needs WorkNumber equal to sts and VIN equal to vin together, plus
            // svr matching IssuedSvr or DiscardSvr.
            if (!string.IsNullOrEmpty(sts) && !string.IsNullOrEmpty(vin))
            {
                // Archived rows count only when DeregistrationDate is later than inspectionDate,
                // so a car deregistered after the inspection is still found.
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE (WorkNumber = {0} AND VIN = {1})  AND (IssuedSvr = {2} OR DiscardSvr = {2}) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {3}))", sts, vin, svr, inspectionDate)
                    .ToList();
            }
            // Also runs after a strict query that found nothing; it passes the full workNumber,
            // slash included when there was one, compared against both WorkNumber and VIN.
            if (list.Count == 0)
            {
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE (WorkNumber = {0} OR VIN = {0})  AND (IssuedSvr = {1} OR DiscardSvr = {1}) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {2}))", workNumber, svr, inspectionDate)
                        .ToList();
            }
            // Never null: either the initial empty list or a ToList result.
            return list;
        }

        /// <summary>
        /// Получить запись по РНО или дате инспекции
        /// </summary>
        /// <param name="workNumber"></param>
        /// <param name="certificateSeries"></param>
        /// <param name="certificateNumber"></param>
        /// <param name="inspectionDate"></param>
        /// <returns></returns>
        public List<CarView> GetCarByWorkNumberOrSvr(string workNumber, string certificateSeries, string certificateNumber, DateTime inspectionDate)
        {
            List<CarView> list = new List<CarView>();
            string sts = string.Empty;
            string vin = string.Empty;
            if (workNumber.Contains("/"))
            {
                int index = workNumber.IndexOf("/");
                sts = workNumber.Substring(0, index);
                vin = workNumber.Substring(index + 1, workNumber.Length - index - 1);
                if (CarOperation.IsNotAggregateNumber(vin))
                {
                    vin = string.Empty;
                }
            }
            else
            {
                if (CarOperation.IsNotAggregateNumber(workNumber))
                {
                    workNumber = string.Empty;
                }
            }
            string svr = string.Format("{0} {1}", certificateSeries, certificateNumber);
            // Unlike the AND overload, a row matching the number or the svr alone qualifies, so
            // one svr can bring back several cars; the archive rule still applies to every match.
            if (!string.IsNullOrEmpty(sts) && !string.IsNullOrEmpty(vin))
            {
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE ((WorkNumber = {0} OR VIN = {1}) OR (IssuedSvr = {2} OR DiscardSvr = {2})) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {3}))", sts, vin, svr, inspectionDate)
                    .ToList();
            }
            else if (!string.IsNullOrEmpty(sts))
            {
                // Reached when vin was empty or rejected; sts alone is tested against both
                // WorkNumber and VIN.
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE ((WorkNumber = {0} OR VIN = {0}) OR (IssuedSvr = {1} OR DiscardSvr = {1})) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {2}))", sts, svr, inspectionDate)
                    .ToList();
            }
            else if (!string.IsNullOrEmpty(vin))
            {
                // Reached only when sts is empty, as with "/XYZ789" input.
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE ((WorkNumber = {0} OR VIN = {0}) OR (IssuedSvr = {1} OR DiscardSvr = {1})) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {2}))", vin, svr, inspectionDate)
                    .ToList();
            }
            // The whole workNumber is retried when the part queries found nothing or none of them
            // ran.
            if (list.Count == 0)
            {
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE ((WorkNumber = {0} OR VIN = {0}) OR (IssuedSvr = {1} OR DiscardSvr = {1})) AND (IsArchive = 0 OR (IsArchive = 1 AND DeregistrationDate > {2}))", workNumber, svr, inspectionDate)
                        .ToList();
            }
            return list;
        }

        /// <summary>
        /// Получить запись по РНО и дате регистрации
        /// </summary>
        /// <param name="workNumber"></param>
        /// <param name="certificateSeries"></param>
        /// <param name="certificateNumber"></param>
        /// <returns></returns>
        public List<CarView> GetCarByWorkNumberAndSvr(string workNumber, string certificateSeries, string certificateNumber)
        {
            List<CarView> list = new List<CarView>();
            string sts = string.Empty;
            string vin = string.Empty;
            if (workNumber.Contains("/"))
            {
                int index = workNumber.IndexOf("/");
                sts = workNumber.Substring(0, index);
                vin = workNumber.Substring(index + 1, workNumber.Length - index - 1);
                if (CarOperation.IsNotAggregateNumber(vin))
                {
                    vin = string.Empty;
                }
            }
            else
            {
                if (CarOperation.IsNotAggregateNumber(workNumber))
                {
                    workNumber = string.Empty;
                }
            }
            string svr = string.Format("{0} {1}", certificateSeries, certificateNumber);
            if (!string.IsNullOrEmpty(sts) && !string.IsNullOrEmpty(vin))
            {
                // Same steps as the dated overload, but archived rows are excluded whatever their
                // deregistration date.
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE (WorkNumber = {0} AND VIN = {1}) AND (IssuedSvr = {2} OR DiscardSvr = {2}) AND IsArchive = 0", sts, vin, svr)
                    .ToList();
            }
            if (list.Count == 0)
            {
                list = _unitOfWork.ExecuteQuery<CarView>(
                    "SELECT * FROM vwCar WHERE (WorkNumber = {0} OR VIN = {0}) AND (IssuedSvr = {1} OR DiscardSvr = {1}) AND IsArchive = 0", workNumber, svr)
                        .ToList();
            }
            return list;
        }

        /// <summary>
        /// Queries the CheckupRegisteredCarOperation set rather than vwCar; Include eager-loads
        /// OperationType, CheckupResult and Inspector, and FirstOrDefault returns null when no Id
        /// equals idCheckup.
        /// </summary>
        public CheckupRegisteredCarOperation GetCheckupOperation(long idCheckup)
        {
            return _unitOfWork.DbSet<CheckupRegisteredCarOperation>()
                .Include(x => x.OperationType)
                .Include(x => x.CheckupResult)
                .Include(x => x.Inspector)
                .FirstOrDefault(x => x.Id == idCheckup);
        }
    }
}
