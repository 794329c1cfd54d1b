namespace IS.DaldeNia.Core.Data.Domain.NSI.Person.Views
{
    // Владельцы: представления, названные в UnitOfWork.GetTableName
    public class PersonSmevView { }
    public class PersonView { }
    public class UnitedPersonRestrictionView { }
}

namespace IS.DaldeNia.Core.Data.Domain.NSI.CarReferences
{
    // Справочники техники: представления, названные в UnitOfWork.GetTableName
    public class CarTypeView { }
}

namespace IS.DaldeNia.Core.Data.Domain.Exam.Views
{
    // Экзамены: представления, названные в UnitOfWork.GetTableName
    public class ExamView { }
    public class Exam_UserView { }
    public class ExamineeExamView { }
    public class ExamineeView { }
}

namespace IS.DaldeNia.Core.Data.Domain.WorkOnLine.Views
{
    // Работа на линии: представления, названные в UnitOfWork.GetTableName
    public class WorkOnLineRaidView { }
    public class WorkOnLineView { }
}

namespace IS.DaldeNia.Core.Data.Domain.Payment.Views
{
    // Платежи: представления, названные в UnitOfWork.GetTableName
    public class GISGMPChargeView { }
    public class GISGMPPaymentView { }
    public class PersonPaymentView { }
}

namespace IS.DaldeNia.Core.Data.Domain.SpecialDocument.Views
{
    // Специальная продукция: представления, названные в UnitOfWork.GetTableName
    public class AggregateDocumentRegisterView { }
    public class PsmRegisterView { }
    public class ShownAggregateDocumentRegisterView { }
    public class SvrRegisterView { }
    public class WriteOffActView { }
}

namespace IS.DaldeNia.Core.Data.Domain.Stealing.Views
{
    // Розыск техники: представления, названные в UnitOfWork.GetTableName
    public class GuardControlView { }
}
