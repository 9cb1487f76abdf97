// Working replacement, written for this project, of the outside PAY by square text generator
// (PayBySquareTextGenerator). Written from the public PAY by square format description:
// tab-separated fields -> CRC32 prefix -> raw LZMA1 -> 4-byte bysquare header -> base32hex.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SharpCompress.Compressors.LZMA;

namespace PayBySquareTextGenerator
{
    public class BankAccount
    {
        public BankAccount(string iban, string bic)
        {
            Iban = iban;
            Bic = bic;
        }

        public string Iban { get; set; }
        public string Bic { get; set; }
    }

    public class Payment
    {
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string VariableSymbol { get; set; }
        public string ConstantSymbol { get; set; }
        public string PaymentNote { get; set; }
        public DateTime? PaymentDueDate { get; set; }
        public List<BankAccount> BankAccounts { get; } = new List<BankAccount>();
    }

    public class PayBySquareOverkill
    {
        private const string Base32Hex = "0123456789ABCDEFGHIJKLMNOPQRSTUV";
        private readonly Payment _payment;

        public PayBySquareOverkill(Payment payment)
        {
            _payment = payment ?? throw new ArgumentNullException(nameof(payment));
        }

        public string GeneratePayBySquareOverkillString()
        {
            byte[] data = Encoding.UTF8.GetBytes(BuildFields());
            byte[] payload = new byte[4 + data.Length];
            uint crc = Crc32(data);
            for (int i = 0; i < 4; i++) payload[i] = (byte)(crc >> (8 * i));
            Buffer.BlockCopy(data, 0, payload, 4, data.Length);

            byte[] compressed = CompressRawLzma(payload);
            byte[] all = new byte[4 + compressed.Length];
            all[0] = 0x00; // bysquare type 0 (PAY), version 0 (1.0.0)
            all[1] = 0x00; // document type 0, reserved 0
            all[2] = (byte)(payload.Length & 0xFF);
            all[3] = (byte)((payload.Length >> 8) & 0xFF);
            Buffer.BlockCopy(compressed, 0, all, 4, compressed.Length);
            return ToBase32Hex(all);
        }

        private string BuildFields()
        {
            var f = new List<string>
            {
                "",  // InvoiceID
                "1", // number of payments
                "1", // payment type: payment order
                _payment.Amount.ToString("0.00", CultureInfo.InvariantCulture),
                NormalizeCurrency(_payment.CurrencyCode),
                _payment.PaymentDueDate.HasValue ? _payment.PaymentDueDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : "",
                Clean(_payment.VariableSymbol),
                Clean(_payment.ConstantSymbol),
                "",  // SpecificSymbol
                "",  // OriginatorsReferenceInformation
                Clean(_payment.PaymentNote),
                _payment.BankAccounts.Count.ToString(CultureInfo.InvariantCulture)
            };
            foreach (BankAccount acc in _payment.BankAccounts)
            {
                f.Add(Clean(acc.Iban).Replace(" ", "").ToUpperInvariant());
                f.Add(Clean(acc.Bic).Replace(" ", "").ToUpperInvariant());
            }
            f.Add("0"); // StandingOrderExt
            f.Add("0"); // DirectDebitExt
            f.Add("");  // BeneficiaryName
            f.Add("");  // BeneficiaryAddressLine1
            f.Add("");  // BeneficiaryAddressLine2
            return string.Join("\t", f);
        }

        private static string Clean(string s) =>
            (s ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ').Trim();

        // The format wants an ISO 4217 code; the program's default setting is "Euro".
        private static string NormalizeCurrency(string code)
        {
            string c = Clean(code).ToUpperInvariant();
            return c == "" || c == "EURO" || c == "€" ? "EUR" : c;
        }

        private static byte[] CompressRawLzma(byte[] input)
        {
            // lc=3, lp=0, pb=2 are the LzmaEncoderProperties defaults; no end marker (eos=false).
            // LzmaStream keeps the 5 property bytes in .Properties, so the output is raw LZMA data.
            var props = new LzmaEncoderProperties(false, 1 << 17);
            using (var output = new MemoryStream())
            {
                using (var lzma = new LzmaStream(props, false, output))
                {
                    lzma.Write(input, 0, input.Length);
                }
                return output.ToArray();
            }
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }

        private static string ToBase32Hex(byte[] bytes)
        {
            var sb = new StringBuilder((bytes.Length * 8 + 4) / 5);
            int buffer = 0, bits = 0;
            foreach (byte b in bytes)
            {
                buffer = ((buffer << 8) | b) & 0x1FFF;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    sb.Append(Base32Hex[(buffer >> bits) & 0x1F]);
                }
            }
            if (bits > 0) sb.Append(Base32Hex[(buffer << (5 - bits)) & 0x1F]);
            return sb.ToString();
        }
    }
}
