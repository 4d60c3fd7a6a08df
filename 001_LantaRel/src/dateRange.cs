using System;

namespace LantaRel
{
    public struct intervalloDate
    {
        public DateTime inizio;
        public DateTime fine;
        /// <summary>
        /// Valid only when both ends are after DateTime.MinValue and the end comes strictly after
        /// the start.
        /// </summary>
        public bool isValid
        { 
            get 
            {
                bool res = false;
                bool startValid = false;
                bool endValid = false;
                bool durationValid = false;
                // validazione dell'inzio
                try
                { startValid = inizio > DateTime.MinValue; }
                catch { }
                // validazione della fine
                try
                { endValid = fine > DateTime.MinValue; }
                catch { }
                // validazione della durata
                try
                { durationValid = fine.Subtract(inizio).TotalHours > 0; }
                catch { }
                res = startValid && endValid && durationValid;
                return res; 
            } 
        }
    }
    

    public class oreWeek
    {
        public oreWeek() { }

        /// <summary>
        /// Each string holds 5 characters, one digit per day. The position becomes "X" when
        /// addendo1 has an X there, when the sum is above MaxOre or when it will not parse.
        /// Example: "12X30" + "21041" with MaxOre 4 gives "33XX1", since 3+4=7 is above 4.
        /// Inputs of the wrong length give "?????".
        /// </summary>
        public static string addOre(string addendo1, string addendo2, int MaxOre)
        {

            string result = "";

            int Res = 0;
            // A null addend throws here before the length check.
            if (addendo1.Length == 5 && addendo2.Length == 5 )
            { 
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        if (addendo1.Substring(i, 1) == "X" || addendo1.Substring(i, 1) == "X")
                        { 
                            result = result + "X" ; 
                        }
                        else
                        {
                            Res = Convert.ToInt16(addendo1.Substring(i, 1)) + Convert.ToInt16(addendo2.Substring(i, 1));
                            if (Res > MaxOre) 
                            { result = result + "X" ; }
                            else
                            {result = result + Res.ToString(); }

                        }

                    }

                    catch (Exception)
                    {
                        result = result + "X" ; 
                    }
                }


            }
            else
            {   result = "?????";
            }
            return result;
        }
    }
      





    public class datario
    {
        public static datario mngr = new datario();
        public datario() { }
        
        public intervalloDate setIntervallo(DateTime inizio, DateTime fine)
        {
            intervalloDate res = new intervalloDate {inizio=inizio, fine=fine };
            return res;        
        }

        public intervalloDate intersecaIntervalli(intervalloDate interv1, intervalloDate interv2)
        { 
            intervalloDate res;
            // Disjoint intervals give both ends at 9/9/9999 instead of an empty value; callers
            // must test for this marker, and its parsing depends on the culture.
            if (interv1.fine < interv2.inizio || interv2.fine < interv1.inizio)
            { 
                // non c'è intersezione
                res.inizio = Convert.ToDateTime("9/9/9999");
                res.fine = Convert.ToDateTime("9/9/9999");
            }
            else
            {
                // verifichiamo le intersezioni
                res = interv1;
                if (interv2.inizio > interv1.inizio)
                    res.inizio = interv2.inizio;
                if (interv2.fine < interv1.fine)
                    res.fine = interv2.fine;
            }


            return res;
        }
        
        /// <summary>
        /// restituisce le date estreme del mese PRECEDENTE rispetto alla data limite
        /// </summary>
        /// <param name="dataLimite"></param>
        /// <returns></returns>
        public intervalloDate mesePrecedente(DateTime dataLimite)
        {
            intervalloDate res;
            
            // Example: 15 March 10:30 gives a start of 1 February 00:00 and an end of 1 March
            // 00:00, exclusive.
            DateTime dIn = dataLimite.AddMonths(-1);
            dIn = dIn.AddDays(-((dIn.Day - 1)));
            res.inizio = dIn.Subtract(dataLimite.TimeOfDay);

            DateTime dFin = dataLimite.AddDays(-((dataLimite.Day - 1)));
            res.fine = dFin.Subtract(dataLimite.TimeOfDay);
            return res;
                    
        }


        /// <summary>
        /// restituisce le date estreme del mese CORRENTE rispetto alla data limite
        /// </summary>
        /// <param name="dataLimite"></param>
        /// <returns></returns>
        public intervalloDate meseCorrente(DateTime dataLimite)
        {
            intervalloDate res = new intervalloDate();
            res.inizio = dataLimite.AddDays(-((dataLimite.Day - 1)));
            res.inizio = res.inizio.Subtract(dataLimite.TimeOfDay);
            // The end is midnight of the given day, so the given day itself is not covered.
            res.fine = dataLimite.Subtract(dataLimite.TimeOfDay); 
            
            return res;
        }

        public bool stessoMese(DateTime data1, DateTime data2)
        {
            bool isSameMonth = false;

            if (data1.Year == data2.Year && data1.Month == data2.Month)
                isSameMonth = true;
            return isSameMonth;
        }
        
        /// <summary>
        /// restituisce le estreme della giornata in cui ricade la data passata
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public intervalloDate giornata(DateTime data)
        {
            intervalloDate res = new intervalloDate();
            res.inizio = data.Subtract(data.TimeOfDay);
            res.fine = res.inizio.AddDays(1);
            return res;
        }

        /// <summary>
        /// restituisce gli ultimi giorni fino alla giornata della data passata inclusa
        /// </summary>
        /// <param name="data"></param>
        /// <param name="numGiorniPrima"></param>
        /// <returns></returns>
        public intervalloDate ultimiGiorni(DateTime data, int numGiorniPrima)
        {
            intervalloDate res = new intervalloDate();
            // The end is the following midnight, so the given day is included; numGiorniPrima 7
            // covers today and the 6 days before it.
            res.fine = data.Subtract(data.TimeOfDay).AddDays(1);
            res.inizio = res.fine.AddDays(-numGiorniPrima);
            return res;
        }

        /// <summary>
        /// restituisce le date estreme della settimana CORRENTE rispetto alla data passata
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public intervalloDate questaSett(DateTime data)
        {
            intervalloDate res = new intervalloDate();
            res.fine = data.Subtract(data.TimeOfDay).AddDays(1);
            DayOfWeek dowLimit = data.DayOfWeek;
            // Monday counts as 1 and Sunday as 7, so the week starts on Monday; a Wednesday gives
            // 3 days back from the next midnight, starting on Monday 00:00.
            int DayOffs = 0;
            switch (dowLimit)
            {
                case DayOfWeek.Monday:
                    DayOffs = 1;
                    break;
                case DayOfWeek.Tuesday:
                    DayOffs = 2;
                    break;
                case DayOfWeek.Wednesday:
                    DayOffs = 3;
                    break;
                case DayOfWeek.Thursday:
                    DayOffs = 4;
                    break;
                case DayOfWeek.Friday:
                    DayOffs = 5;
                    break;
                case DayOfWeek.Saturday:
                    DayOffs = 6;
                    break;
                case DayOfWeek.Sunday:
                    DayOffs = 7;
                    break;
            }
            res.inizio = res.fine.AddDays(-DayOffs);
            return res;
        }

        /// <summary>
        /// restituisce le estreme del mese CORRENTE rispetto alla data passata
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public intervalloDate questoMese(DateTime data)
        {
            intervalloDate res = new intervalloDate();
            res.fine = data.Subtract(data.TimeOfDay).AddDays(1);
            res.inizio = res.fine.AddDays(-(data.Day));
            return res;
        }

        /// <summary>
        /// restituisce le estreme del mese in cui ricade la data passata
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public intervalloDate estremiMese(DateTime data)
        {
            intervalloDate res;
            res.inizio = data.AddDays(-((data.Day - 1))).Subtract(data.TimeOfDay);
            res.fine = res.inizio.AddMonths(1);
            return res;
        }

        /// <summary>
        /// restituisce le estreme dell'anno in cui ricade la data passata
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public intervalloDate estremiAnno(DateTime data)
        {
            intervalloDate res;
            // Going back by days first and then by months keeps day 1, since every month has a day
            // 1.
            DateTime dIn = data.AddDays(-((data.Day - 1)));
            dIn = dIn.AddMonths(-(data.Month - 1));
            res.inizio = dIn.Subtract(data.TimeOfDay);
            res.fine = res.inizio.AddMonths(12);
            return res;
        }


        public static int WeekOfYearISO8601(DateTime date)
        {

            // Moves the date to the Thursday of its Monday-based week, so the year in which that
            // Thursday falls decides the week number, as ISO 8601 requires.
            int day = (int)System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDayOfWeek(date);

            return System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date.AddDays(4 - (day == 0 ? 7 : day)), System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        }
        






    }
}
