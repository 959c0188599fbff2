/*
 * Shapes for a classified posting. RootClassifiers pairs one Classifiers header with its
 * SubClassifiers item lines, and that pair is what PushService.SaveClassifiers posts. ImageUpload
 * is posted to api/DMS/UploadImage, and the reply comes back in the same shape.
 */
using System;

namespace TalleTra.Model
{
    public class Classifiers
    {
        public int? ClassifiedsId { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ItemName { get; set; }
        public int Qty { get; set; }
        /// <summary>
        /// The JSON key is this exact spelling, UnitPirce, in both classes, so renaming the
        /// property changes what the backend receives.
        /// </summary>
        public decimal UnitPirce { get; set; }
        public decimal Total { get; set; }
        public int DMSGroupId { get; set; }
        public string Status { get; set; }
        public string Reason { get; set; }
        public string Image1 { get; set; }
        public string Image2 { get; set; }
        public string Image3 { get; set; }
        public string FileType { get; set; }
        public string FileType2 { get; set; }
        public string FileType3 { get; set; }
        public DateTime? Date { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string MobileStatus { get; set; }
    }

    public class SubClassifiers
    {
        public int? ClassifiedsId { get; set; }
        public string ItemName { get; set; }
        public int Qty { get; set; }
        public decimal UnitPirce { get; set; }
        public decimal Total { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public string MobileStatus { get; set; }
    }

    public class RootClassifiers
    {
        /// <summary>
        /// These two property names become the JSON keys R_Classifieds and R_SubClassifieds.
        /// </summary>
        public Classifiers R_Classifieds { get; set; }
        public SubClassifiers[] R_SubClassifieds { get; set; }
    }

    public class ImageUpload
    {
        public string Field { get; set; }
        public string Base64DataUrl { get; set; }
    }
}
