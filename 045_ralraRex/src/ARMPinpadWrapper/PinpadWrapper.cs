/*
 * Static entry point over PinpadWrapperCore: it turns managed requests into native structures,
 * calls the external pinpad library and wraps the filled structures in answer objects. Card reads
 * convert fixed-size byte buffers into strings one character per byte. Init passes the library
 * path to the core, and IsInitialized reports the core's state.
 */
using ralraRex.ARMCasher.BusinessLogic;
using System;
using System.Text;

namespace ralraRex.ARMPinpadWrapper
{
    public static class PinpadWrapper
    {
        public static AuthorizeAnswer CardAuthorize(
            StringBuilder track2,
            AuthorizeRequest request,
            bool giveLife = false)
        {
            var nativeData = request.ToNativeFormat();

            if (request.TransactionType == AcquiringTransaction.Purchase)
            {
                // A purchase gets Department set to UInt32.MaxValue when giveLife is true or
                // IsGardeliaLic is off; otherwise Department keeps whatever ToNativeFormat left.
                if (giveLife || !AppConfigurator.IsGardeliaLic)
                {
                    nativeData.Department = UInt32.MaxValue;
                }
            }
            else if (request.TransactionType == AcquiringTransaction.Return)
            {
                // In an unchecked context, -1 converted to uint is also UInt32.MaxValue, so
                // Department is 0 only when refunds go to the main department. Other transaction
                // types leave Department untouched.
                nativeData.Department = (uint)(AppConfigurator.IsRefundToMainDepartment ? 0 : -1);
            }

            // The native call fills nativeData by reference, and the answer is built from those
            // filled fields.
            PinpadWrapperCore.CardAutorize(track2, ref nativeData);
            return new AuthorizeAnswer(nativeData);
        }

        public static int ReadCardSber(ref string Last4Digit, ref string Hash)
        {
            var track1 = new byte[4];
            var track2 = new byte[41];
            int code = PinpadWrapperCore.CardRead(ref track1, ref track2);

            // Last4Digit is reset and then filled from all four bytes of track1; Hash is not
            // reset, and bytes 1 to 40 of track2 are appended to it, skipping byte 0.
            Last4Digit = string.Empty;
            foreach (var ch in track1)
                Last4Digit += (char)ch;

            for (int i = 1; i < track2.Length; i++)
                Hash += (char)track2[i];

            return code;
        }

        public static int ReadCard(ref string cardId)
        {
            // ReadCard rejects a null cardId, while ReadTrack2 below passes the reference on
            // without a check.
            if (cardId == null)
                throw new ArgumentNullException("cardId");
            
            return PinpadWrapperCore.ReadTrack2(ref cardId);
        }

        public static int ReadCardFull(ref string cardNo)
        {
            byte[] buffer = new byte[40];

            var result = PinpadWrapperCore.ReadCardFull(ref buffer);

            for (int i = 0; i < buffer.Length; i++)
            {
                // Bytes are copied up to the first separator byte; if there is none, all 40 bytes
                // are appended to the existing value of cardNo.
                if (buffer[i] == 61)    //Знак разделения обычный в этой позиции
                    break;
                cardNo += (char)buffer[i];
            }

            return result;
        }

        public static int ReadTrack2(ref string track2)
        {
            return PinpadWrapperCore.ReadTrack2(ref track2);
        }

        public static int CloseCashSession(out CloseDayAnswer answer)
        {
            auth_answer data = new auth_answer();
            int result = PinpadWrapperCore.CloseDay(ref data);

            answer = new CloseDayAnswer(data);
            return result;
        }

        public static int PrintReport(out PrintReportAnswer answer)
        {
            auth_answer data = new auth_answer();
            // This request differs from CloseCashSession only in the TType set beforehand and in
            // the core function it calls.
            data.TType = 0;
            int result = PinpadWrapperCore.GetStatistics(ref data);

            answer = new PrintReportAnswer(data);
            return result;
        }

        public static int SuspendTrx(uint dwAmount, StringBuilder track2)
        {
            return PinpadWrapperCore.SuspendTrx(dwAmount, track2);
        }

        public static int RollbackTrx(uint dwAmount, StringBuilder track2)
        {
            return PinpadWrapperCore.RollbackTrx(dwAmount, track2);
        }

        public static int CommitTrx(uint dwAmount, StringBuilder track2)
        {
            return PinpadWrapperCore.CommitTrx(dwAmount, track2);
        }

        public static void Init(string PilotNTPath)
        {
            PinpadWrapperCore.Init(PilotNTPath);
        }

        public static bool IsInitialized => PinpadWrapperCore.IsInitialized;
    }
}
