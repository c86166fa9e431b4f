/*
 * Defines the response shapes returned by Orders: ResultApi is the envelope every call fills, and
 * the other classes are payloads placed in its Data. String fields start as empty text, so an
 * unset one reads as "" rather than null.
 */
namespace evtetia.Bussines
{
    public class ResultApi
    {
        /// <summary>
        /// Holds a DataTable, a list of payload objects or a single Result_Pallet_Code, depending
        /// on the method.
        /// </summary>
        public object Data { get; set; }
        public int Total { get; set; }
        public int status { get; set; }
        public string error { get; set; } = "";
        public string msg { get; set; } = "";
    }
    
    public class Result_Pallet_Code
        {
        
        public int sPcs { get; set; }

        public string Pcs_Guide { get; set; } = "";
        public string item_code { get; set; } = "";
        public string luu_Pallet_ID { get; set; } = "";
        public string Luu_ID_Stock { get; set; } = "";

        public string LuuPcs { get; set; } = "";



        }
        public class Result_sPCS
        {
        
        public int sPcs { get; set; }
       }
        public class Result_sPCS_Code
        {

        public int sPcs { get; set; }
        public int sPcs2 { get; set; }
        public string Code { get; set; } = "";
        public object Data2 { get; set; }


    }
    public class Result_Total_order
    {
        public int PCS_guide { get; set; }
        public int PCS_loaded { get; set; }
        public string Order_ID { get; set; } = "";
        public string Imp_ID { get; set; } = "";
        public object DataTables { get; set; }

    }

}
