/*
 * Reads an inspector's option and returns its value as a bool, int, string or date. Every typed
 * reader goes through the overridden Get, which rejects options that lack a type or a data type.
 * Each reader then checks the declared data type name case-insensitively before converting the
 * stored text. Any failure inside a reader is rethrown as a new exception naming the option type.
 */
using IS.DaldeNia.Platform.DAL.Common;
using System;

namespace IS.DaldeNia.DAL.Common
{
     public class UserOptionWebDAO : UserOptionDAO, IUserOptionWebDAO
    {
         public UserOptionWebDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        public override Core.Data.UserOption Get(long inspector_Id, string optionTypeName)
        {
            //чтение опции с проверкой на вшивость
            Core.Data.UserOption option = base.Get(inspector_Id, optionTypeName);
            // Both checks run before any reader looks at DataType, so the readers below can
            // compare it without a null check.
            if (option.UserOptionType == null)
            {
                throw new Exception("Не заполнен тип опции");
            }
            if (option.UserOptionType.DataType == null)
            {
                throw new Exception("Тип данных в опции не может быть NULL, обратитесь в техническую поддержку!");
            }
            return option;
        }
        public bool GetBool(long inspector_Id, string optionTypeName)
        {
            try
            {
                Core.Data.UserOption option = Get(inspector_Id, optionTypeName);
                if (!option.UserOptionType.DataType.Equals("bool", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new Exception("Неверный тип данных в опции: " + option.UserOptionType.DataType + ", должно быть bool");
                }
                if (option.ValueData != null)
                {
                    // Only "true" in any case or exactly "1" gives true; null, "0", "yes" or any
                    // other text gives false.
                    if (option.ValueData.Equals("true", StringComparison.InvariantCultureIgnoreCase) || "1".Equals(option.ValueData))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // The wrapper keeps only the inner message text, appended after a line break, not
                // the inner exception itself.
                throw new Exception("Произошла ошибка при попытке чтения опции типа " + optionTypeName + "\n " + ex.Message);
            }
        }

        public int GetInt(long inspector_Id, string optionTypeName)
        {
            try
            {
                Core.Data.UserOption option = Get(inspector_Id, optionTypeName);
                if (!option.UserOptionType.DataType.Equals("int", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new Exception("Неверный тип данных в опции: " + option.UserOptionType.DataType + ", должно быть int");
                }
                int valueInt;
                // Parsing uses int.TryParse, so "42" gives 42, while null, empty or "4.2" reach
                // the bare exception below, and its default message ends up in the wrapper.
                if (int.TryParse(option.ValueData, out valueInt))
                {
                    return valueInt;
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Произошла ошибка при попытке чтения опции типа " + optionTypeName + "\n " + ex.Message);
            }
        }

        public string GetString(long inspector_Id, string optionTypeName)
        {
            try
            {
                Core.Data.UserOption option = Get(inspector_Id, optionTypeName);
                if (!option.UserOptionType.DataType.Equals("string", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new Exception("Неверный тип данных в опции: " + option.UserOptionType.DataType + ", должно быть string");
                }
                // The stored text is returned as is, including null.
                return option.ValueData;
            }
            catch (Exception ex)
            {
                throw new Exception("Произошла ошибка при попытке чтения опции типа " + optionTypeName + "\n " + ex.Message);
            }
        }

        public DateTime? GetDateTime(long inspector_Id, string optionTypeName)
        {
            try
            {
                Core.Data.UserOption option = Get(inspector_Id, optionTypeName);
                if (!option.UserOptionType.DataType.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new Exception("Неверный тип данных в опции: " + option.UserOptionType.DataType + ", должно быть datetime");
                }
                DateTime valueDateTime;
                // DateTime.TryParse reads the text with the current culture's formats.
                if (DateTime.TryParse(option.ValueData, out valueDateTime))
                {
                    return valueDateTime;
                }
                else
                {
                    // A missing value means no date and returns null; text that fails to parse
                    // throws.
                    if (option.ValueData == null)
                        return null;
                    else
                        throw new Exception();
                }
            }
            catch (Exception)
            {
                // Unlike the other readers, this wrapper drops the inner message, so a wrong data
                // type and an unparseable value give the same text.
                throw new Exception("Произошла ошибка при попытке чтения опции типа " + optionTypeName + ".");
            }
        }
    }
}
