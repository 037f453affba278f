/*
 * Converts between dialog objects and the fixed-width text frames exchanged with the robot, and
 * can also write a dialog as XML. Serialize picks a builder by the dialog's runtime type, and each
 * builder writes a 13-character header followed by a body whose first character is the message id.
 * The header is a protocol letter '1' or '2', a six-digit counter, "00" and a four-digit body
 * length. Deserialize walks a string that may hold several frames: DeserializeFirstPart checks the
 * header and routes the frame to a Parse method by its dialog letter, then TrimPart uses the
 * length field to cut that frame off before the next pass. Parsers read fields at fixed positions
 * counted from the frame start, so header and body widths must stay in step with them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Consis.Commands;
using ralraRex.StockRobot.Consis.Enums;
using ralraRex.StockRobot.Consis.Messages;

namespace ralraRex.StockRobot.Utils
{
    /// <summary>
    /// All members are static and the only field is a constant, so the class keeps no state of its
    /// own between calls.
    /// </summary>
    public class ConsisSerialization
    {
        /// <summary>
        /// Name of the root element that wraps the one-item list written by SerializeToXml, so the
        /// output starts with &lt;xml&gt; and not with the default ArrayOf... element name.
        /// </summary>
        private const string RootElement = "xml";

        /// <summary>
        /// Returns the wire text for a command, choosing the builder by testing the dialog's
        /// runtime type in a fixed order, where the first matching test wins. tcpIpCounter becomes
        /// the six-digit counter in the header, and clientUID is used only by the function command.
        /// A null dialog throws, while a dialog of any other type is not logged and yields null, so
        /// callers must check the result before sending it.
        /// </summary>
        public static string Serialize(long tcpIpCounter, IDialog dialog, string clientUID)
        {
            if (dialog == null) throw new ArgumentNullException("dialog", "Argument dialog is null");

            if (dialog is FuncCommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды Func(Функц сообщение) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeFuncCommand(tcpIpCounter, dialog, clientUID);
            }
            if (dialog is RCommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды R(Обновление) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeRCommand(tcpIpCounter, dialog);
            }
            if (dialog is SCommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды S(Состояние системы) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeSCommand(tcpIpCounter, dialog);
            }
            if (dialog is ACommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды A(Запрос на выдачу) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeACommand(tcpIpCounter, dialog);
            }
            if (dialog is PCommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды P(Информация о товаре) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializePCommand(tcpIpCounter, dialog);
            }
            if (dialog is ICommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды I(Загрузка товара) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeICommand(tcpIpCounter, dialog);
            }
            if (dialog is BCommandConsis)
            {
                Logger.Trace(string.Format("Подготовка команды B(Запроса на запас) tcpIpCounter:{0} RequesterNumber_Nkassy:{1}",
                    tcpIpCounter, dialog.RequesterNumber));
                return SerializeBCommand(tcpIpCounter, dialog);
            }
            return null;
        }

        /// <summary>
        /// Logs the text of the unreadable remainder to both logging channels and then throws. A
        /// single unparseable frame therefore aborts the whole Deserialize call, and none of the
        /// dialogs read before it are returned.
        /// </summary>
        private static void ThrowCantDesearilizePart(string part)
        {
            var exceptionMessage = string.Format("Consis.Deserialization: CantDesearilizePart: [{0}]", part);
            var exception = new ArgumentNullException(exceptionMessage, "message");
            Logger.ErrorException(exceptionMessage, exception);
            Logger.Instance.Add(LogType.Error, exceptionMessage);
            throw exception;
        }
        
        /// <summary>
        /// Guards every parse pass: Deserialize calls it on the whole input, and
        /// DeserializeFirstPart calls it again on each remaining tail. Null, empty and short input
        /// each log the reason to both logging channels and throw ArgumentNullException.
        /// </summary>
        private static void CheckMessage(string message)
        {
            const string messageParamName = "message";
            if (message == null)
            {
                const string exceptionMessage = "Consis.Deserialization: Argument message is null";
                var exception = new ArgumentNullException(exceptionMessage, messageParamName);
                Logger.ErrorException(exceptionMessage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMessage);
                throw exception;
            }
            if (message.Length == 0)
            {
                const string exceptionMessage = "Consis.Deserialization: Argument message is empty";
                var exception = new ArgumentNullException(exceptionMessage, messageParamName);
                Logger.ErrorException(exceptionMessage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMessage);
                throw exception;
            }
            // Fifteen characters is the 13-character header plus two body characters. A trailing
            // fragment of 14 characters or fewer left after the last full frame therefore throws
            // instead of being ignored.
            if (message.Length < 15)
            {
                const string exceptionMessage = "Consis.Deserialization: Argument message is very short";
                var exception = new ArgumentNullException(exceptionMessage, messageParamName);
                Logger.ErrorException(exceptionMessage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMessage);
                throw exception;
            }
        }

        /// <summary>
        ///     Деерриализация необходимого отрезка сообщения электронного банкомата Консис.
        /// </summary>
        /// <param name="message">сообщение</param>
        /// <param name="messageOffset">смещение сообщения от которого начали читать</param>
        /// <returns>Объект сообщения Консис Тип сообщения от которого начали читать</returns>
        private static IDialog DeserializeFirstPart(string message, out int messageOffset)
        {
            // Zero means the dialog letter sits right after the header. The value is set before
            // any check, so it is defined on every path.
            messageOffset = 0;
            CheckMessage(message);

            // The first character selects the frame family: '2' frames are parsed as function
            // messages, '1' frames as one of the lettered dialogs, and any other character is
            // rejected.
            var communicateLetter =
                message[0].ToString(CultureInfo.InvariantCulture);
            if((communicateLetter != "2") &&
                (communicateLetter != "1"))
            {
                const string exceptionMassage = "Consis.Deserialization: communicateLetter is wrong";
                var exception = new ArgumentNullException(exceptionMassage, "message");
                Logger.ErrorException(exceptionMassage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMassage);
                throw exception;
            }

            // Skips the 13-character header (letter, six-digit counter, "00", four-digit length)
            // so the searches below look only at the body.
            var curMessage = message.Substring(13);

            if(communicateLetter == "2")
            {
                // For '2' frames the body is searched for one of the codes 01, 02 or 07. The
                // returned index counts only when it lies within the first five body characters (0
                // to 4); a position of 5 or more, or no match, is logged and thrown.
                var i = StringExt.IndexOfAny(
                    curMessage, new List<string>
                        {
                            "01",
                            "02",
                            "07"
                        }, StringComparison.InvariantCultureIgnoreCase);
                if (i >= 0 && i <= 4)
                {
                    messageOffset = i;
                    // The substring is taken from the whole frame, not from the body. With i = 0,
                    // ParseFuncMessage sees the header too and its positions 14 and 16 are counted
                    // from the frame start; a larger i shifts every field right by i.
                    return ParseFuncMessage(message.Substring(i));
                }
                var exceptionMassage = 
                    "Consis.Deserialization: Can't find dialogLetter Func";
                var exception =
                    new ArgumentNullException(exceptionMassage, "message");
                Logger.ErrorException(exceptionMassage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMassage);
                throw exception;
            }
            
            // For '1' frames the body is searched, ignoring case, for one of the six dialog
            // letters. A match is again accepted only within the first five body characters.
            var dialogIndex = StringExt.IndexOfAny(curMessage,
                    new List<string>
                    {
                        "r",
                        "s",
                        "a",
                        "p",
                        "i",
                        "b"
                    }, StringComparison.InvariantCultureIgnoreCase);
            if (dialogIndex < 0 || dialogIndex > 4)
            {
                const string exceptionMassage = "Consis.Deserialization: Can't find dialogLetter Transf data";
                var exception = new ArgumentNullException(exceptionMassage, "message");
                Logger.ErrorException(exceptionMassage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMassage);
                throw exception;
            }
            
            // The offset is passed back so TrimPart skips the same extra characters when it cuts
            // this frame off.
            messageOffset = dialogIndex;
            // Reads the character at 13 + dialogIndex in the full frame, the same spot the search
            // matched in the body. It is lowered so that 'R' and 'r' route alike.
            var dialogLetter =
                message[13 + dialogIndex].ToString(CultureInfo.InvariantCulture).ToLower();

            // Only '1' frames reach this switch, because the '2' branch returns or throws above.
            // Each parser again gets the frame from dialogIndex on, so its field positions are
            // measured from the frame start. A letter outside the six cases returns null, which
            // Deserialize turns into an exception.
            switch (communicateLetter)
            {
                case "1":
                    switch (dialogLetter)
                    {
                        case "r":
                            return ParseRMessage(message.Substring(dialogIndex));
                        case "s":
                            return ParseSMessage(message.Substring(dialogIndex));                            
                        case "a":
                            return ParseAMessage(message.Substring(dialogIndex));
                        case "p":
                            return ParsePMessage(message.Substring(dialogIndex));                            
                        case "i":
                            return ParseIMessage(message.Substring(dialogIndex));                        
                        case "b":                                                        
                            return ParseBMessage(message.Substring(dialogIndex));
                        default:
                            return null;
                    }
            }
            return null;
        }
        
        /// <summary>
        /// Drops the frame just parsed and returns whatever follows it. Characters are skipped by
        /// position only; nothing here checks that they match the frame the parser read.
        /// </summary>
        private static string TrimPart(string all, int messageOffset)
        {
            if (all == null)
            {
                const string exceptionMassage = "Consis.Deserialization: TrimPart Argument message is null";
                var exception = new ArgumentNullException(exceptionMassage, "message");
                Logger.ErrorException(exceptionMassage, exception);
                Logger.Instance.Add(LogType.Error, exceptionMassage);
                throw exception;
            }
            // An empty string is returned unchanged, which ends the Deserialize loop.
            if (all.Length == 0) return all;
            // Skips the protocol letter, the six-digit counter and "00" (nine characters), plus
            // the same dialog offset the parser used, landing on the four-digit length field.
            all = all.Substring(9 + messageOffset);

            var messageLength = int.Parse(all.Substring(0, 4));
            // Removes the length field and the body it counts. For example, with offset 0 and a
            // length field of "0018", 9 + 4 + 18 = 31 characters are gone in all. A non-numeric
            // length throws from int.Parse, and a length larger than what remains throws from
            // Substring.
            all = all.Substring(4 + messageLength);

            return all;
        }
        
        /// <summary>
        /// Splits a string holding one or more frames into dialog objects in arrival order. Each
        /// pass parses the frame at the front, then TrimPart removes it using the frame's own
        /// length field, and the loop stops when nothing is left. Any exception from a pass
        /// propagates, so callers get either the full list or an exception.
        /// </summary>
        public static IList<IDialog> Deserialize(string from)
        {
            CheckMessage(from);

            var res = new List<IDialog>();
            // Создание копии из строки
            var all = string.Copy(from);
            while(!string.IsNullOrEmpty(all))
            {
                int messageOffset;
                // A null dialog is never added to the list; it goes to ThrowCantDesearilizePart,
                // which always throws.
                var dialog = DeserializeFirstPart(all, out messageOffset);                
                if (dialog != null)
                    res.Add(dialog);
                else
                    ThrowCantDesearilizePart(all);
                // TrimPart gets the offset that DeserializeFirstPart reported, so a frame whose
                // dialog letter sits a few characters into the body is cut at the matching place.
                all = TrimPart(all, messageOffset);
            }
            return res;
        }

        /// <summary>
        /// Writes one dialog as XML by placing it in a List of its runtime type, so the output is
        /// an &lt;xml&gt; element holding a single child element for the dialog. A null dialog
        /// throws at GetType.
        /// </summary>
        public static string SerializeToXml(IDialog dialog)
        {
            var dialogType = dialog.GetType();            
            // MakeGenericType yields, for example, List<RCommandConsis> for an RCommandConsis
            // dialog. The cast to the non-generic IList lets Add accept the dialog without knowing
            // its type at compile time.
            var dialogListType = typeof(List<>).MakeGenericType(dialogType);
            var dialogList = (IList)Activator.CreateInstance(dialogListType);
            dialogList.Add(dialog);
            
            var root = new XmlRootAttribute(RootElement);
            var serializer = XmlSerializerCache.Create(dialogListType, root);
            
            using (var ms = new MemoryStream())
            {
                // With the declaration omitted, the result starts directly with the root element.
                var settings = new XmlWriterSettings{ Encoding = Encoding.UTF8, OmitXmlDeclaration = true };
                using (var writer = XmlWriter.Create(ms, settings))
                {
                    // A namespace set holding only the empty name keeps the serializer from adding
                    // its default xsi and xsd namespace declarations to the root.
                    var namespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
                    serializer.Serialize(writer, dialogList, namespaces);
                }                
                        
                // The writer is disposed before the stream is read. Disposing flushes its buffered
                // output, so reading inside the inner using block could return incomplete XML.
                return Encoding.UTF8.GetString(ms.ToArray());            
            }
        }

        /// <summary>
        ///     Парсинг обновления
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>Объект сообщения Консис Обновление</returns>
        private static RMessageConsis ParseRMessage(string message)
        {
            try
            {
                // Positions are counted from the frame start: message id at 13, requester number
                // at 14–16, protocol version at 17–20, and the supported-dialog list from 24 to
                // the end of the string. Characters 21–23 hold the list length in the layout
                // SerializeRCommand writes, but they are not read here.
                var rMessageConsis = new RMessageConsis
                {
                    RequesterNumber = int.Parse(message.Substring(14, 3)),
                    ProtocolVersion = message.Substring(17, 4),
                    SupportedDialogs = message.Substring(24),
                    MessageId = Convert.ToChar(message.Substring(13, 1))
                };

                // A NUL anywhere after the first character is treated as the terminator
                // SerializeRCommand appends, and exactly one character is dropped from the end of
                // the list. This is correct only when the NUL is the last character of the string.
                if (message.IndexOf("\0", StringComparison.Ordinal) > 0)
                    rMessageConsis.SupportedDialogs = rMessageConsis.SupportedDialogs.Substring(0, rMessageConsis.SupportedDialogs.Length - 1);

                Logger.Trace(string.Format("Сообщение R(обновление) RequesterNumber:{0} ProtocolVersion:{1} SupportedDialogs:{2}", rMessageConsis.RequesterNumber,
                    rMessageConsis.ProtocolVersion, rMessageConsis.SupportedDialogs));
                return rMessageConsis;
            }
            catch (Exception exception)
            {
                // The raw frame is logged, then the original exception is rethrown unchanged with
                // its stack trace.
                var errorMessage = "Не удалось прочитать rMessage[" + message + "]";
                Logger.Error(errorMessage + "\r\n" + exception);
                throw;
            }            
        }

        /// <summary>
        ///     Парсинг сообщения состояния системы
        /// </summary>
        private static IDialog ParseSMessage(string message)
        {
            try
            {
                // Layout from the frame start: requester number 14–16, a two-digit state 17–18, a
                // three-digit text length 19–21, and the text from 22. For example, a length of
                // "005" takes characters 22–26 as Text; a frame shorter than 22 plus the length
                // throws from Substring.
                var textCount = int.Parse(message.Substring(19, 3));
                var smessageConsis = new SMessageConsis
                    {
                        RequesterNumber = int.Parse(message.Substring(14, 3)),
                        Text = message.Substring(22, textCount)
                    };
                // The state must be a defined SMessageState value. An undefined number is logged
                // and thrown, and the catch below handles it like any other failure.
                var state = int.Parse(message.Substring(17, 2));
                if (Enum.IsDefined(typeof(SMessageState), state))
                    smessageConsis.State = (SMessageState)state;
                else
                {                    
                    var exceptionMessage = "ParseSMessage: Не найден тип SMessageState: " + state;
                    var exception = new Exception();
                    Logger.ErrorException(exceptionMessage, exception);
                    throw exception;
                }

                Logger.Debug(string.Format("Сообщение S(состояние) RequesterNumber:{0} State:{1} Text:{2}", 
                    smessageConsis.RequesterNumber, smessageConsis.State, smessageConsis.Text));
                return smessageConsis;
            }
            catch (Exception exception)
            {            
                Logger.ErrorException("Не удалось прочитать sMessage", exception);
                // Every failure, including a bad number or a short frame, is replaced by a new
                // ArgumentNullException. The original exception reaches only the log.
                throw new ArgumentNullException("Не удалось прочитать sMessage");
            }
        }

        /// <summary>
        ///     Парсинг ответа запроса выдачи
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>Ответ запроса выдачи</returns>
        private static AMessageConsis ParseAMessage(string message)
        {         
            try
            {
                var isResponse = int.Parse(message.Substring(30, 2));
                // The reply header holds an eight-digit order number at 14–21, the requester
                // number at 22–24 and the output number at 25–27. The state follows at 28–29 and
                // the record count at 30–31.
                var aMessageConsis = new AMessageConsis
                                         {
                                             OrderNumber = int.Parse(message.Substring(14, 8)),
                                             RequesterNumber =
                                                 int.Parse(message.Substring(22, 3)),
                                             OutputNumber = int.Parse(message.Substring(25, 3))
                                         };
                // An undefined state number is logged and thrown, and the catch below logs it
                // again and rethrows it.
                var state = int.Parse(message.Substring(28, 2));
                if (Enum.IsDefined(typeof(AMessageState), state))
                    aMessageConsis.OrderState = (AMessageState)state;
                else
                {
                    var exceptionMessage = "ParseAMessage: Не найден тип AMessageState: " + state;
                    var exception = new Exception();
                    Logger.ErrorException(exceptionMessage, exception);
                    throw exception;
                }
                var countI = int.Parse(message.Substring(30, 2));
                // Records begin at 32 and are 42 characters each, so the count fixes how much is
                // read. For a count of 2, characters 32–115 are taken. A count larger than the
                // frame can hold throws from Substring.
                var substring = message.Substring(32, 42*countI);

                Logger.Trace(string.Format("Сообщение А(Ответ запроса на выдачу) RequesterNumber:{0} OrderNumber:{1} OutputNumber:{2} OrderState:{3}", 
                    aMessageConsis.RequesterNumber, aMessageConsis.OrderNumber, aMessageConsis.OutputNumber, aMessageConsis.OrderState));
                // Within each 42-character record the first seven characters are skipped, the
                // quantity is the next five (7–11) and the barcode the last thirty (12–41), both
                // trimmed of padding. For the second record i = 42, so its quantity sits at 49–53
                // of the record block.
                for (var i = 0; i < substring.Length; i += 42)
                {
                    var aMessageRecordConsis = new AMessageRecordConsis
                    {
                        Quantity = int.Parse(substring.Substring(7+i, 5).Trim()),
                        Barcode = substring.Substring(12+i, 30).Trim()
                    };
                    Logger.Trace(string.Format("Сообщение А запись Quantity:{0} Barcode:{1}", 
                        aMessageRecordConsis.Quantity, aMessageRecordConsis.Barcode));
                    aMessageConsis.Records.Add(aMessageRecordConsis);
                }

                return aMessageConsis;
            }
            catch (Exception exception)
            {
                var errorMessage = "Не удалось прочитать aMessage[" + message + "]";
                Logger.ErrorException(errorMessage, exception);
                throw;
            }
        }

        /// <summary>
        ///     Парсинг ответа запроса на запас
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>Ответ запроса на запас</returns>
        private static BMessageConsis ParseBMessage(string message)
        {
            try
            {
                // Each location record is 26 characters wide; this constant is a record width, not
                // a frame position.
                const int messageOffset = 26;
                // Layout from the frame start: requester 14–16, total quantity 24–28, a two-digit
                // location count 29–30, the location records from 31, and a 30-character barcode
                // right after the last record.
                var locationsCount = int.Parse(message.Substring(29, 2));
                var requesterNumber = int.Parse(message.Substring(14, 3));
                var totalQuantity = int.Parse(message.Substring(24, 5));                
                // The barcode position depends on the count: with 2 locations it starts at 31 + 2
                // × 26 = 83 and spans 83–112. It is read before the records, so a frame too short
                // for the barcode fails before any record is parsed.
                var barCode = message.Substring(31 + locationsCount * messageOffset, 30).Trim();
                var mMessageConsis = new BMessageConsis
                                         {
                                             LocationsCount = locationsCount,
                                             RequesterNumber = requesterNumber,
                                             TotalQuantity = totalQuantity,
                                             Barcode = barCode
                                         };
                Logger.Trace(string.Format("Сообщение B(Ответ запроса на запас) RequesterNumber:{0} LocationsCount:{1} TotalQuantity:{2} Barcode:{3}", 
                    mMessageConsis.RequesterNumber, mMessageConsis.LocationsCount, mMessageConsis.TotalQuantity, mMessageConsis.Barcode));

                var substring = message.Substring(31, locationsCount * messageOffset);
                // The loop steps through the record block 26 characters at a time. With a count of
                // 0 the block is empty and no records are added.
                for(var i = 0; i < locationsCount * messageOffset; i += messageOffset)
                {
                    var bMessageRecord = new BMessageRecordConsis
                                             {
                                                 Location = substring.Substring(i, 10).Trim().Trim('F').TrimStart('/').TrimEnd('('),
                                                 Capacity = int.Parse(substring.Substring(i + 10, 5)),
                                                 Count = int.Parse(substring.Substring(i + 15, 5))
                                             };
                    Logger.Trace(string.Format("Сообщение B запись Location:{0} Capacity:{1} Count:{2}", 
                        bMessageRecord.Location, bMessageRecord.Capacity, bMessageRecord.Count));
                    mMessageConsis.Records.Add(bMessageRecord);
                }

                return mMessageConsis;
            }
            catch (Exception exception)
            {
                var errorMessage = "Не удалось прочитать bMessage[" + message + "]";
                Logger.ErrorException(errorMessage, exception);
                throw;
            }
        }

        /// <summary>
        ///     Парсинг ответа запроса информации о товаре
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>Ответ запроса информации о товаре</returns>
        private static PMessageConsis ParsePMessage(string message)
        {
            try
            {
                // Fields from the frame start: requester 14–16, Barcode7 in the thirteen
                // characters 26–38, and Barcode in the thirty characters 37–66, each trimmed of
                // padding. A frame shorter than 67 characters throws from Substring.
                var pMessage = new PMessageConsis
                                   {
                                       RequesterNumber = int.Parse(message.Substring(14, 3)),
                                       Barcode = message.Substring(37, 30).Trim(),
                                       Barcode7 = message.Substring(26, 13).Trim()                                       
                                   };
                Logger.Trace(string.Format("Сообщение P(Product information) RequesterNumber:{0} Barcode:{1} Barcode7:{2}", 
                    pMessage.RequesterNumber, pMessage.Barcode, pMessage.Barcode7));
                return pMessage;
            }
            catch (Exception exception)
            {
                var errorMessage = "Не удалось прочитать pMessage=[" + message + "]";
                Logger.ErrorException(errorMessage, exception);
                throw;
            }
        }

        /// <summary>
        ///     Парсинг ответа запроса загрузки товара (установка кассеты)
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>Ответ запроса загрузки товаров</returns>
        private static IMessageConsis ParseIMessage(string message)
        {            
            try
            {                
                var iMessage = new IMessageConsis();
                // Fixed fields from the frame start: order number 14–21, requester 22–24, batch
                // number 25–36 with trailing spaces removed, and quantity 57–61; characters 37–56
                // are skipped. A failure in any of these reads aborts the whole parse.
                iMessage.OrderNumber = int.Parse(message.Substring(14, 8));
                iMessage.RequesterNumber = int.Parse(message.Substring(22, 3));
                var batchNumber = message.Substring(25, 12);
                iMessage.BatchNumber = batchNumber.TrimEnd();
                iMessage.Quantity = int.Parse(message.Substring(57, 5));


                // A bad expiry date is only logged and leaves ExpiryDate unset. The date is read
                // as ddMMyy with the invariant culture, the same layout the P command writes.
                try
                {
                    var expiryDate = message.Substring(62, 6);

                    iMessage.ExpiryDate = DateTime.ParseExact(expiryDate, "ddMMyy", CultureInfo.InvariantCulture);
                }
                catch (Exception exception)
                {
                    var errorMessage = "ParseIMessage: iMessageConsis.ExpiryDate: " + message;
                    Logger.ErrorException(errorMessage, exception);
                }

                try
                {
                    // The article number is the thirty characters 70–99. If the frame ends before
                    // 100, the failure is only logged and ArticleNumber is left unset.
                    iMessage.ArticleNumber = message.Substring(70, 30).Trim();
                }
                catch (Exception exception)
                {
                    var errorMessage = "ParseIMessage: iMessageConsis.ArticleNumber: " + message;
                    Logger.ErrorException(errorMessage, exception);
                }

                // The barcode starts at 100 and is at most 20 characters. A 112-character frame
                // gives 112 − 100 = 12, so 12 characters are read, while a frame of 120 or more
                // reads exactly 20 and ignores the rest. A frame shorter than 100 leaves the count
                // at 20, Substring throws, and the failure is only logged.
                var countBarCode = 20;
                var barcodeLength = message.Length - 100;
                if(barcodeLength < 20 && barcodeLength >= 0)
                {
                    countBarCode = barcodeLength;
                }                
                try
                {
                    var barCode = message.Substring(100,
                        countBarCode).Trim();
                    iMessage.SetBarCode(barCode);
                }
                catch (Exception exception)
                {
                    var errorMessage = "ParseIMessage: iMessageConsis.BarCode: " + message;
                    Logger.ErrorException(errorMessage, exception);
                }
                

                // The state at 68–69 is required. Unlike the expiry date, article number and
                // barcode, a missing or undefined state makes the whole parse fail.
                var state = int.Parse(message.Substring(68, 2));
                if (Enum.IsDefined(typeof(IMessageState), state))
                    iMessage.State = (IMessageState)state;
                else
                {
                    var exceptionMessage = "ParseIMessage: Не найден тип IMessageState: " + state;
                    var exception = new Exception();
                    Logger.ErrorException(exceptionMessage, exception);
                    throw exception;
                }
                Logger.Trace(string.Format("Сообщение I(Загрузка товара) RequesterNumber:{0} OrderNumber:{1} BatchNumber:{2} Quantity:{3} ArticleNumber:{4} Code:{5} State:{6}",
                    iMessage.RequesterNumber, iMessage.OrderNumber, iMessage.BatchNumber, iMessage.Quantity, iMessage.ArticleNumber, iMessage.Code, iMessage.State));
                return iMessage;
            }
            catch (Exception exception)
            {
                var errorMessage = "Не удалось прочитать iMessage[" + message + "]";
                Logger.ErrorException(errorMessage, exception);
                throw;
            }
        }

        /// <summary>
        ///     Парсинг функционального сообщения
        /// </summary>
        /// <param name="message">полный текст сообщения Консис</param>
        /// <returns>функционального ответа</returns>
        private static FuncMessageConsis ParseFuncMessage(string message)
        {
            try
            {
                // Function replies carry no requester number, so it is fixed at 0.
                var funcMessage = new FuncMessageConsis {RequesterNumber = 0};

                // Reads the single digit at 14 and accepts it only if FunctionCode defines that
                // value. A value needing two or more digits cannot be read from this one-character
                // field.
                var functionCode = int.Parse(message.Substring(14, 1));
                if (Enum.IsDefined(typeof(FunctionCode), functionCode))
                    funcMessage.FunctionCode = (FunctionCode)functionCode;
                else
                {
                    var exceptionMessage = "ParseAMessage: Не найден тип FunctionCode: " + functionCode;
                    var exception = new Exception();
                    Logger.ErrorException(exceptionMessage, exception);
                    throw exception;
                }

                // The single digit at 16 is the return code. Only 0 counts as success, any other
                // digit as failure, and a non-digit throws.
                var returnCode = int.Parse(message.Substring(16, 1));
                funcMessage.Successfull = returnCode == 0;
                Logger.Trace(string.Format("Сообщение Func FunctionCode:{0} returnCode:{1}", funcMessage.FunctionCode, returnCode));
                return funcMessage;
            }
            catch (Exception exception)
            {
                var errorMessage = "Не удалось прочитать FuncMessage[" + message + "]";
                Logger.Error(errorMessage + "\r\n" + exception);
                throw;
            }
        }

        /// <summary>
        ///     Сериализация функциональной команды
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <param name="clientUid">Номер клиента</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeFuncCommand(long tcpIpCounter, IDialog dialog, string clientUid)
        {            
            try
            {
                var command = dialog as FuncCommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                // clientUid must be 1 to 32 characters, even for DeleteResponse, which does not
                // send it, because the check runs before the function code is looked at.
                if(String.IsNullOrEmpty(clientUid))
                    throw new NullReferenceException("Не передан clientUID");
                if(clientUid.Length <= 0 || clientUid.Length > 32)
                    throw new ArgumentException("Передан clientUID неправильной длины");

                var sbMessage = new StringBuilder();
                // Function frames use protocol letter '2', followed by the six-digit counter and
                // "00". The four-digit length is inserted after the body is built.
                sbMessage.Append('2');
                // PadLeft only widens, so the counter field is six characters for values 0 through
                // 999999.
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbFuncMessage = new StringBuilder();
                // Body layout: message id, the numeric function code, "00", "1", then a four-digit
                // length and the user text, then a four-digit length and the data.
                sbFuncMessage.Append(command.MessageId);
                sbFuncMessage.Append(((int)command.FunctionCode).ToString());
                sbFuncMessage.Append("00");
                sbFuncMessage.Append("1");
                var userMessage = string.Empty;
                var data = string.Empty;

                // Debug and Close send the client id as the user text, and DeleteResponse sends
                // "0". Every other function code is logged and refused with an exception.
                if (command.FunctionCode == FunctionCode.Debug || command.FunctionCode == FunctionCode.Close)
                    userMessage = clientUid;
                else if (command.FunctionCode == FunctionCode.DeleteResponse)
                    userMessage = "0";                
                else
                {
                    var exception =
                        new ArgumentNullException(
                            "Consis.Deserialization: SerializeFuncCommand FunctionCode is not supported",
                            "message");
                    Logger.ErrorException("Consis.Deserialization: SerializeFuncCommand FunctionCode is not supported", exception);
                    Logger.Instance.Add(LogType.Error, "Consis.Deserialization: SerializeFuncCommand FunctionCode is not supported");
                    throw exception;
                }
                Logger.Trace(string.Format("Команда Func(Функц сообщение) Func:{0} Клиент:{1}", command.FunctionCode, clientUid));
                sbFuncMessage.Append(userMessage.Length.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                // The user text is never empty on the supported paths, so this block always runs.
                // Data is always empty here, so its length is written as "0000" with nothing after
                // it.
                if(userMessage.Length > 0)
                {
                    sbFuncMessage.Append(userMessage);                    
                    sbFuncMessage.Append(data.Length.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                    if (data.Length > 0)
                    {
                        sbFuncMessage.Append(data);
                    }
                }

                
                var message = sbFuncMessage.Length;
                // Example for Close with client id "abc", a one-character message id and a
                // one-digit code: 1 + 1 + 2 + 1 + 4 + 3 + 4 = 16 body characters, so "0016" is
                // written after the header.
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbFuncMessage);

                var sMessage = sbMessage.ToString();                
                return sMessage;
            }
            catch (Exception exception)
            {
                // Failures, including the argument checks above, are logged together with the
                // dialog and rethrown unchanged.
                var exceptionMessage = "Ошибка сериализации FuncCommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }            
        }

        /// <summary>
        ///     Сериализация Команды операциониста - Update(Обновление)
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeRCommand(long tcpIpCounter, IDialog dialog)
        {
            try
            {                
                var command = dialog as RCommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                // Data frames start with protocol letter '1', then the six-digit counter and "00".
                // The body length is added once the body is complete, giving the 13-character
                // header that the parsers skip.
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");                
                //---
                var sbRMessage = new StringBuilder();
                // Body layout: message id, three-digit requester number, protocol version, a
                // three-digit count of supported-dialog characters, the list itself and a closing
                // NUL.
                sbRMessage.Append(command.MessageId);
                sbRMessage.Append(command.RequesterNumber.ToString().PadLeft(3, '0'));
                // ProtocolVersion is appended as is, without padding or cutting, so its width sets
                // the position of every field after it.
                sbRMessage.Append(command.ProtocolVersion);
                sbRMessage.Append(command.SupportedDialogs.Length.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
                sbRMessage.Append(command.SupportedDialogs);
                sbRMessage.Append('\0');
                //---                
                var message = sbRMessage.Length;
                // Example: with a one-character id, a four-character version and the list
                // "RSAPIB", the body is 1 + 3 + 4 + 3 + 6 + 1 = 18 characters, written as "0018".
                // The NUL terminator counts toward the length.
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbRMessage);

                var sMessage = sbMessage.ToString();
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации RCommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }            
        }

        /// <summary>
        ///     Сериализация Команды операциониста - State(Состояние системы)
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeSCommand(long tcpIpCounter, IDialog dialog)
        {
            try 
            {                
                var command = dialog as SCommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbRMessage = new StringBuilder();
                // The body is only the message id and the three-digit requester number. With a
                // one-character id, counter 42 and requester 5, the frame is the header
                // "1000042000004" followed by the id and "005".
                sbRMessage.Append(command.MessageId);
                sbRMessage.Append(command.RequesterNumber.ToString().PadLeft(3, '0'));
                //---                
                var message = sbRMessage.Length;
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbRMessage);

                var sMessage = sbMessage.ToString();
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации SCommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }             
        }

        /// <summary>
        ///     Сериализация Команды операциониста - B(Запрос на запас)
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeBCommand(long tcpIpCounter, IDialog dialog)
        {
            try 
            {                
                var command = dialog as BCommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbRMessage = new StringBuilder();
                // Body layout: message id, three-digit requester number, seven spaces, and the
                // barcode right-aligned in thirty characters. With a one-character id and a
                // barcode of up to thirty characters the body is 41 characters; a longer barcode
                // is not cut, so the body grows and the length field follows it.
                sbRMessage.Append(command.MessageId);
                sbRMessage.Append(command.RequesterNumber.ToString().PadLeft(3, '0'));                
                sbRMessage.Append("".PadLeft(7, ' '));                
                sbRMessage.Append(command.Barcode.PadLeft(30, ' '));
                //---                
                var message = sbRMessage.Length;
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbRMessage);

                var sMessage = sbMessage.ToString();
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации BCommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }             
        }
        
        /// <summary>
        ///     Сериализация Команды операциониста - A(Запрос на выдачу).
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeACommand(long tcpIpCounter, IDialog dialog)
        {
            try
            {                
                var aMessageCommand = dialog as ACommandConsis;
                if (aMessageCommand == null)
                    throw new NullReferenceException("Передана не та команда или null");
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbAMessage = new StringBuilder();
                // Order header: message id, eight-digit order number, three-digit requester
                // number, three-digit output number, the priority as a number padded to at least
                // one digit, and the record count.
                sbAMessage.Append(aMessageCommand.MessageId);
                sbAMessage.Append(aMessageCommand.OrderNumber.ToString(CultureInfo.InvariantCulture).PadLeft(8, '0'));
                sbAMessage.Append(aMessageCommand.RequesterNumber.ToString().PadLeft(3, '0'));
                sbAMessage.Append(aMessageCommand.OutputNumber.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
                sbAMessage.Append(Convert.ToString((int)aMessageCommand.Priority).PadLeft(1, '0'));
                // The count is padded to two digits, so 3 records write "03". The field stays two
                // characters wide for 0 through 99 records.
                sbAMessage.Append(aMessageCommand.Records.Count.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
                Logger.Trace(string.Format("Команда A(Запрос на выдачу) OrderNumber_CheckID:{0} OutputNumber:{1} Priority:{2}", 
                    aMessageCommand.OrderNumber, aMessageCommand.OutputNumber, aMessageCommand.Priority));
                // Each record is seven spaces, a five-digit quantity, a literal '0', and the
                // barcode right-aligned in thirty characters: 43 characters when the barcode fits.
                // A quantity of 12 is written as "00012".
                foreach (var aMessageCommandRecord in aMessageCommand.Records)
                {
                    sbAMessage.Append(string.Empty.PadLeft(7, ' '));
                    sbAMessage.Append(aMessageCommandRecord.Quantity.ToString(CultureInfo.InvariantCulture).PadLeft(5, '0'));
                    sbAMessage.Append('0');
                    sbAMessage.Append(aMessageCommandRecord.Barcode.PadLeft(30, ' '));
                    Logger.Trace(string.Format("Запись Команды A(Запрос на выдачу) Quantity:{0} Barcode:{1}", 
                        aMessageCommandRecord.Quantity, aMessageCommandRecord.Barcode));
                }
                //---                
                var message = sbAMessage.Length;                
                // With a one-character id and a one-digit priority the fixed part is 1 + 8 + 3 + 3
                // + 1 + 2 = 18 characters. Two records therefore give a body of 18 + 2 × 43 = 104,
                // written as "0104".
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbAMessage);

                var sMessage = sbMessage.ToString();
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации ACommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }             
        }
        
        /// <summary>
        ///     Сериализация Команды операциониста - P
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializePCommand(long tcpIpCounter, IDialog dialog)
        {
            try
            {
                var command = dialog as PCommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbRMessage = new StringBuilder();
                // Body layout: message id, requester number, seven spaces, item name left-aligned
                // in forty characters, item type in three, unit in ten, Barcode7 right-aligned in
                // thirteen, the expiry date as six ddMMyy digits, and the barcode right-aligned in
                // thirty.
                sbRMessage.Append(command.MessageId);
                sbRMessage.Append(command.RequesterNumber.ToString().PadLeft(3, '0'));
                sbRMessage.Append("".PadLeft(7, ' '));
                sbRMessage.Append(command.ItemName.PadRight(40, ' '));
                sbRMessage.Append(command.ItemType.PadRight(3, ' '));
                sbRMessage.Append(command.ItemUnit.PadRight(10, ' '));
                sbRMessage.Append(command.Barcode7.PadLeft(13, ' '));
                sbRMessage.Append(command.ExpiryDate.ToString("ddMMyy"));
                sbRMessage.Append(command.Barcode.PadLeft(30, ' '));
                Logger.Trace(string.Format("Команда P Barcode:{0}", command.Barcode));
                //---                
                var message = sbRMessage.Length;
                // When every value fits its width and the id is one character, the body is 1 + 3 +
                // 7 + 40 + 3 + 10 + 13 + 6 + 30 = 113 characters, so the length field reads
                // "0113". Longer values are not cut and lengthen the body.
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbRMessage);

                var sMessage = sbMessage.ToString();
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации PCommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }             
        }

        /// <summary>
        ///     Сериализация Команды операциониста - I
        /// </summary>
        /// <param name="tcpIpCounter">Номер транзакции</param>
        /// <param name="dialog">Объект команды для Консис</param>
        /// <returns>Строка для отправки в робота consis</returns>
        private static string SerializeICommand(long tcpIpCounter, IDialog dialog)
        {
            try                
            {                
                var command = dialog as ICommandConsis;
                if (command == null)
                    throw new NullReferenceException("Передана не та команда или null");
                var sbMessage = new StringBuilder();
                //---
                sbMessage.Append('1');
                sbMessage.Append(tcpIpCounter.ToString().PadLeft(6, '0'));
                sbMessage.Append("00");
                //---
                var sbRMessage = new StringBuilder();
                // Body layout: message id, eight-digit order number, three-digit requester number,
                // seven spaces, five-digit quantity, a fixed "000000" in the expiry-date slot, the
                // two-digit state, a three-digit text length, the text, a NUL, and the code
                // right-aligned in thirty characters.
                sbRMessage.Append(command.MessageId);
                sbRMessage.Append(command.OrderNumber.ToString(CultureInfo.InvariantCulture).PadLeft(8, '0'));
                sbRMessage.Append(command.RequesterNumber.ToString().PadLeft(3, '0'));
                sbRMessage.Append("".PadLeft(7, ' '));
                sbRMessage.Append(command.Quantity.ToString(CultureInfo.InvariantCulture).PadLeft(5, '0'));
                const string expiryDate = "000000";
                sbRMessage.Append(expiryDate);
                sbRMessage.Append(Convert.ToString((int)command.State).PadLeft(2, '0'));
                // A null Text is replaced with an empty string on the command object itself, so
                // the caller sees Text changed after serializing.
                if (command.Text == null)
                    command.Text = string.Empty;
                sbRMessage.Append(command.Text.Length.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
                if (command.Text.Length != 0)
                    sbRMessage.Append(command.Text);
                // The NUL is written even when the text is empty, and it counts toward the body
                // length.
                sbRMessage.Append('\0');
                sbRMessage.Append(command.Code.PadLeft(30, ' '));
                //---                
                var message = sbRMessage.Length;
                // With a one-character id, empty text and a code of up to thirty characters, the
                // body is 1 + 8 + 3 + 7 + 5 + 6 + 2 + 3 + 1 + 30 = 66 characters, written as
                // "0066". Each text character adds one.
                sbMessage.Append(message.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                sbMessage.Append(sbRMessage);
                Logger.Trace(string.Format("Команда I(Загрузка товара) OrderNumber_CheckID:{0} Qty:{1} State:{2} Code:{3} Txt:{4}", 
                    command.OrderNumber, command.Quantity, command.State, command.Code, command.Text));
                var sMessage = sbMessage.ToString();                
                return sMessage;
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Ошибка сериализации ICommand=" + dialog;
                Logger.ErrorException(exceptionMessage, exception);
                throw;
            }            
        }
    }
}
