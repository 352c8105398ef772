/*
 * Client proxy for a SOAP service over HTTP covering tour bookings, schedules, trips, invoices and
 * server logging, plus a plain data class for tour details sent and received by some calls. Each
 * operation has three forms: a blocking method that hands its arguments to Invoke and unpacks the
 * reply, and a Begin/End pair that splits the same exchange so the caller can continue while the
 * request is in flight. In all three forms the reply is an object array. Slot 0 holds the return
 * value and later slots hold the out and ref values in declaration order. The proxy declares no
 * fields of its own; the endpoint Url and the other connection settings live in the inherited base
 * class.
 */
namespace TourClient.TService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TORBERIA Tour Manager Web ServicesSoap", Namespace="http://torberia.com/TourManagerServices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    public class TORBERIATourManagerWebServices : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public TORBERIATourManagerWebServices() {
            // The endpoint is set once here. To reach another server, a caller assigns Url after
            // constructing the proxy and before the first call, because each Invoke and
            // BeginInvoke reads it when the request is sent.
            this.Url = "http://localhost/Tours/Tours.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/MoveBooking", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool MoveBooking(string sSourceBookingID, string sDestID, string sDestTime, out string errMessage) {
            // Invoke finds the SOAP action and namespaces from the attribute on the proxy method
            // with this name, so the string must match the method's own name exactly. The three
            // strings are written as wrapped literal elements in the listed order, which has to
            // match the service's parameter order.
            object[] results = this.Invoke("MoveBooking", new object[] {
                        sSourceBookingID,
                        sDestID,
                        sDestTime});
            // errMessage is the only out value, so it sits in slot 1, right after the return
            // value. A null string in the reply passes through this cast unchanged.
            errMessage = ((string)(results[1]));
            // A SOAP fault or an HTTP failure never reaches this unboxing, because Invoke throws
            // first.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginMoveBooking(string sSourceBookingID, string sDestID, string sDestTime, System.AsyncCallback callback, object asyncState) {
            // Returns as soon as the request starts. The IAsyncResult must later go to
            // EndMoveBooking on this same proxy, and the callback fires when the reply arrives.
            // Only the input strings are sent; errMessage exists only in the reply, so it appears
            // in the End method instead.
            return this.BeginInvoke("MoveBooking", new object[] {
                        sSourceBookingID,
                        sDestID,
                        sDestTime}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndMoveBooking(System.IAsyncResult asyncResult, out string errMessage) {
            // EndInvoke blocks if the reply has not arrived yet, and it rethrows any failure of
            // the request. Errors therefore surface here rather than in BeginMoveBooking. The
            // array layout is the same as in the blocking MoveBooking.
            object[] results = this.EndInvoke(asyncResult);
            errMessage = ((string)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/Search", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet Search(SearchParameters Params, out string[] Messages) {
            // The SearchParameters object is serialized as a single element. The DataSet in the
            // reply arrives as schema plus rows and is rebuilt on this side.
            object[] results = this.Invoke("Search", new object[] {
                        Params});
            // The cast lets a null array through, so callers should test Messages before iterating
            // it.
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSearch(SearchParameters Params, System.AsyncCallback callback, object asyncState) {
            // Same request as Search. The DataSet and Messages are collected later through
            // EndSearch.
            return this.BeginInvoke("Search", new object[] {
                        Params}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndSearch(System.IAsyncResult asyncResult, out string[] Messages) {
            // Slot order matches the blocking Search: DataSet in slot 0, Messages in slot 1.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetSchedule", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSchedule(System.DateTime TripDate, string Filter, out string[] Messages) {
            // TripDate is written as an XML date-time value, followed by Filter. The order must
            // stay as shown because the wrapped request maps elements to server parameters by
            // position and name.
            object[] results = this.Invoke("GetSchedule", new object[] {
                        TripDate,
                        Filter});
            // Messages follows the DataSet because it is the method's only out parameter.
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSchedule(System.DateTime TripDate, string Filter, System.AsyncCallback callback, object asyncState) {
            // Both arguments are captured now. Later changes to the caller's variables do not
            // affect the request already started.
            return this.BeginInvoke("GetSchedule", new object[] {
                        TripDate,
                        Filter}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetSchedule(System.IAsyncResult asyncResult, out string[] Messages) {
            // Waits for the GetSchedule reply and unpacks it in the same layout as the blocking
            // version.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetSchedule2", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetSchedule2(System.DateTime TripDate, string Filter, out string[] Messages) {
            // Same signature as GetSchedule but a different SOAP action, so identical arguments
            // reach a different server operation.
            object[] results = this.Invoke("GetSchedule2", new object[] {
                        TripDate,
                        Filter});
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetSchedule2(System.DateTime TripDate, string Filter, System.AsyncCallback callback, object asyncState) {
            // Pairs only with EndGetSchedule2. Ending it through EndGetSchedule would still
            // deserialize by the operation recorded when the call began.
            return this.BeginInvoke("GetSchedule2", new object[] {
                        TripDate,
                        Filter}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetSchedule2(System.IAsyncResult asyncResult, out string[] Messages) {
            // Slot layout is the same as EndGetSchedule: DataSet, then Messages.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetBookings", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetBookings(long lTripID, string sTourTime, out string[] Messages, out string TourNotes, out string TripNotes) {
            // lTripID is boxed into the argument array. The reply carries three out values after
            // the return, so results has length 4: slot 0 the DataSet, slot 1 Messages, slot 2
            // TourNotes, slot 3 TripNotes.
            object[] results = this.Invoke("GetBookings", new object[] {
                        lTripID,
                        sTourTime});
            Messages = ((string[])(results[1]));
            // Both notes are plain strings and may be null if the reply omits them.
            TourNotes = ((string)(results[2]));
            TripNotes = ((string)(results[3]));
            // The DataSet is read last here, but it still comes from slot 0. Slot order follows
            // the signature, not the order of these assignments.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetBookings(long lTripID, string sTourTime, System.AsyncCallback callback, object asyncState) {
            // Only the trip ID and tour time go out. The three out values appear only in
            // EndGetBookings.
            return this.BeginInvoke("GetBookings", new object[] {
                        lTripID,
                        sTourTime}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetBookings(System.IAsyncResult asyncResult, out string[] Messages, out string TourNotes, out string TripNotes) {
            // Unpacks the same four slots as GetBookings. Changing the slot indices in one of the
            // two and not the other would swap the notes or messages between the two methods.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            TourNotes = ((string)(results[2]));
            TripNotes = ((string)(results[3]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetBookingDetail", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetBookingDetail(long lTripID, out string[] Messages) {
            // Sends only the trip ID. The reply holds a DataSet and the Messages array.
            object[] results = this.Invoke("GetBookingDetail", new object[] {
                        lTripID});
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetBookingDetail(long lTripID, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndGetBookingDetail on this same proxy.
            return this.BeginInvoke("GetBookingDetail", new object[] {
                        lTripID}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetBookingDetail(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as the blocking GetBookingDetail.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/AddBooking", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddBooking(TourData.Booking newBooking, out string[] Messages, out long BookingID) {
            // The Booking object is serialized as one element in the service namespace.
            object[] results = this.Invoke("AddBooking", new object[] {
                        newBooking});
            Messages = ((string[])(results[1]));
            // Slot 2 holds the ID the service reports for the new booking. The unboxing requires
            // that slot to hold a boxed long, which is what the reply's declared type produces.
            BookingID = ((long)(results[2]));
            // The boolean result is read after both out values are assigned, so callers get
            // Messages and BookingID even when the result is false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddBooking(TourData.Booking newBooking, System.AsyncCallback callback, object asyncState) {
            // Only the Booking is sent. Messages and the new BookingID are read in EndAddBooking.
            return this.BeginInvoke("AddBooking", new object[] {
                        newBooking}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndAddBooking(System.IAsyncResult asyncResult, out string[] Messages, out long BookingID) {
            // Same three-slot layout as AddBooking: bool, Messages, BookingID.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            BookingID = ((long)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/UpdateBooking", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateBooking(TourData.Booking bookingUpdate, out string[] Messages) {
            // The whole Booking object is sent, not just the changed fields. The reply holds a
            // bool and Messages.
            object[] results = this.Invoke("UpdateBooking", new object[] {
                        bookingUpdate});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateBooking(TourData.Booking bookingUpdate, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndUpdateBooking, which returns the same bool and Messages as the
            // blocking form.
            return this.BeginInvoke("UpdateBooking", new object[] {
                        bookingUpdate}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndUpdateBooking(System.IAsyncResult asyncResult, out string[] Messages) {
            // Blocks until the reply arrives and rethrows any failure of the request.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/Test", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Test() {
            // With no arguments, an empty array is passed rather than null, so the wrapped request
            // element still goes out with no children.
            object[] results = this.Invoke("Test", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState) {
            // Same empty argument array as the blocking Test.
            return this.BeginInvoke("Test", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndTest(System.IAsyncResult asyncResult) {
            // Only slot 0 exists to read, because Test has no out values.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/CopyBooking", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CopyBooking(TourData.Booking SourceBooking, ref Tour TourInfo, object[] Dates, out string[] Messages) {
            // TourInfo is a ref parameter, so its current value is sent as the second argument and
            // the service's copy comes back. Dates is an object array, and the XmlInclude on the
            // proxy class registers object[] with the serializer for fields like this. Each
            // element still has to be of a type the serializer can write.
            object[] results = this.Invoke("CopyBooking", new object[] {
                        SourceBooking,
                        TourInfo,
                        Dates});
            // ref values come back like out values, in declaration order, so the returned Tour
            // takes slot 1, ahead of Messages in slot 2. The caller's variable then refers to the
            // deserialized object, not the one passed in.
            TourInfo = ((Tour)(results[1]));
            Messages = ((string[])(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCopyBooking(TourData.Booking SourceBooking, Tour TourInfo, object[] Dates, System.AsyncCallback callback, object asyncState) {
            // The Begin form takes TourInfo by value because a ref cannot span two separate calls.
            // EndCopyBooking returns the service's version as an out parameter.
            return this.BeginInvoke("CopyBooking", new object[] {
                        SourceBooking,
                        TourInfo,
                        Dates}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndCopyBooking(System.IAsyncResult asyncResult, out Tour TourInfo, out string[] Messages) {
            // Same layout as CopyBooking: bool in slot 0, returned Tour in slot 1, Messages in
            // slot 2.
            object[] results = this.EndInvoke(asyncResult);
            TourInfo = ((Tour)(results[1]));
            Messages = ((string[])(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/UpdateBookingPrintStatus", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateBookingPrintStatus(object[] BookingIDs, bool PrintStatus, out string[] Messages) {
            // BookingIDs is sent as an object array, and PrintStatus is sent once, applying to
            // every ID in that array.
            object[] results = this.Invoke("UpdateBookingPrintStatus", new object[] {
                        BookingIDs,
                        PrintStatus});
            // Messages is the only out value, so it takes slot 1.
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateBookingPrintStatus(object[] BookingIDs, bool PrintStatus, System.AsyncCallback callback, object asyncState) {
            // Both arguments are captured when the call starts.
            return this.BeginInvoke("UpdateBookingPrintStatus", new object[] {
                        BookingIDs,
                        PrintStatus}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndUpdateBookingPrintStatus(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as UpdateBookingPrintStatus.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/DeleteBookingsAndTickets", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteBookingsAndTickets(object[] listBookings, out string[] Messages) {
            // The list is sent as a single object array argument. The reply holds a bool and
            // Messages.
            object[] results = this.Invoke("DeleteBookingsAndTickets", new object[] {
                        listBookings});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteBookingsAndTickets(object[] listBookings, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndDeleteBookingsAndTickets on this proxy.
            return this.BeginInvoke("DeleteBookingsAndTickets", new object[] {
                        listBookings}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDeleteBookingsAndTickets(System.IAsyncResult asyncResult, out string[] Messages) {
            // Rethrows any failure of the request before the slots are read.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/DeleteBooking", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteBooking(long BookingID, out string[] Messages) {
            // Sends a single boxed long ID. The reply holds a bool and Messages.
            object[] results = this.Invoke("DeleteBooking", new object[] {
                        BookingID});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteBooking(long BookingID, System.AsyncCallback callback, object asyncState) {
            // Only the ID is captured. Messages comes back through EndDeleteBooking.
            return this.BeginInvoke("DeleteBooking", new object[] {
                        BookingID}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDeleteBooking(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as DeleteBooking.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/RecalculateSeatsBooked", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool RecalculateSeatsBooked(long lTripID, string sTourTime) {
            // The call has no out values, so only slot 0 is read. A false result carries no
            // message text on the client side.
            object[] results = this.Invoke("RecalculateSeatsBooked", new object[] {
                        lTripID,
                        sTourTime});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRecalculateSeatsBooked(long lTripID, string sTourTime, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndRecalculateSeatsBooked, which also reads only slot 0.
            return this.BeginInvoke("RecalculateSeatsBooked", new object[] {
                        lTripID,
                        sTourTime}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndRecalculateSeatsBooked(System.IAsyncResult asyncResult) {
            // Blocks until the reply arrives and rethrows any failure of the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/PostInvoice", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PostInvoice(TourData.Invoice invoice, out string[] Messages) {
            // The Invoice object is serialized as one element. The reply holds a bool and
            // Messages.
            object[] results = this.Invoke("PostInvoice", new object[] {
                        invoice});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginPostInvoice(TourData.Invoice invoice, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndPostInvoice on this same proxy.
            return this.BeginInvoke("PostInvoice", new object[] {
                        invoice}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndPostInvoice(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same layout as PostInvoice: bool in slot 0, Messages in slot 1.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetTripDetail", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetTripDetail(long lTripID, string sTourTime, ref Tour tourInfo, out string[] Messages) {
            // tourInfo is sent as the third argument and returned by ref. As in CopyBooking, the
            // returned Tour sits in slot 1 and Messages in slot 2, regardless of where tourInfo
            // appears among the inputs.
            object[] results = this.Invoke("GetTripDetail", new object[] {
                        lTripID,
                        sTourTime,
                        tourInfo});
            // The caller's tourInfo variable is replaced by the deserialized reply object.
            tourInfo = ((Tour)(results[1]));
            Messages = ((string[])(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetTripDetail(long lTripID, string sTourTime, Tour tourInfo, System.AsyncCallback callback, object asyncState) {
            // Takes tourInfo by value. EndGetTripDetail hands back the service's version as an out
            // parameter.
            return this.BeginInvoke("GetTripDetail", new object[] {
                        lTripID,
                        sTourTime,
                        tourInfo}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndGetTripDetail(System.IAsyncResult asyncResult, out Tour tourInfo, out string[] Messages) {
            // Unpacks the same three slots as GetTripDetail.
            object[] results = this.EndInvoke(asyncResult);
            tourInfo = ((Tour)(results[1]));
            Messages = ((string[])(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/ChangeTripStatus", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeTripStatus(long TripID, string sTourTime, int Status, out string[] Messages) {
            // The int Status is sent between the tour time and the end of the argument list. The
            // reply holds a bool and Messages.
            object[] results = this.Invoke("ChangeTripStatus", new object[] {
                        TripID,
                        sTourTime,
                        Status});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginChangeTripStatus(long TripID, string sTourTime, int Status, System.AsyncCallback callback, object asyncState) {
            // All three inputs are captured when the call starts.
            return this.BeginInvoke("ChangeTripStatus", new object[] {
                        TripID,
                        sTourTime,
                        Status}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndChangeTripStatus(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as ChangeTripStatus.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/ChangeTripStatus2", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangeTripStatus2(long TripID, string sTourTime, int Status, string Notes, out string[] Messages) {
            // Adds Notes as a fourth argument and uses its own SOAP action, so it reaches a
            // separate server operation from ChangeTripStatus.
            object[] results = this.Invoke("ChangeTripStatus2", new object[] {
                        TripID,
                        sTourTime,
                        Status,
                        Notes});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginChangeTripStatus2(long TripID, string sTourTime, int Status, string Notes, System.AsyncCallback callback, object asyncState) {
            // Argument order must match the blocking ChangeTripStatus2: trip, time, status, notes.
            return this.BeginInvoke("ChangeTripStatus2", new object[] {
                        TripID,
                        sTourTime,
                        Status,
                        Notes}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndChangeTripStatus2(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as ChangeTripStatus2.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/ChangePrivateFlag", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangePrivateFlag(long lTripID, string sTourTime, bool PrivFlag, out string[] Messages) {
            // PrivFlag is sent as an XML boolean after the trip ID and tour time.
            object[] results = this.Invoke("ChangePrivateFlag", new object[] {
                        lTripID,
                        sTourTime,
                        PrivFlag});
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginChangePrivateFlag(long lTripID, string sTourTime, bool PrivFlag, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndChangePrivateFlag on this proxy.
            return this.BeginInvoke("ChangePrivateFlag", new object[] {
                        lTripID,
                        sTourTime,
                        PrivFlag}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndChangePrivateFlag(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same two-slot layout as ChangePrivateFlag.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/LogServerMessage", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogServerMessage(TourUtil.ServerMessage newMessage) {
            // The result array is discarded because the method returns nothing. Invoke still waits
            // for the reply and throws on a SOAP fault or HTTP failure, so logging errors reach
            // the caller.
            this.Invoke("LogServerMessage", new object[] {
                        newMessage});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginLogServerMessage(TourUtil.ServerMessage newMessage, System.AsyncCallback callback, object asyncState) {
            // Returns once the request starts. EndLogServerMessage must still be called to finish
            // the exchange and surface any error.
            return this.BeginInvoke("LogServerMessage", new object[] {
                        newMessage}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndLogServerMessage(System.IAsyncResult asyncResult) {
            // EndInvoke is called only to complete the call and rethrow any failure; there is no
            // value to return.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/GetPriceCategorySummary", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPriceCategorySummary(CatSumParameters Params, out string[] Messages) {
            // The CatSumParameters object is serialized as one element. The reply DataSet is
            // rebuilt locally.
            object[] results = this.Invoke("GetPriceCategorySummary", new object[] {
                        Params});
            // The cast lets a null array through, so callers should test Messages before use.
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPriceCategorySummary(CatSumParameters Params, System.AsyncCallback callback, object asyncState) {
            // Pairs with EndGetPriceCategorySummary on this proxy.
            return this.BeginInvoke("GetPriceCategorySummary", new object[] {
                        Params}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetPriceCategorySummary(System.IAsyncResult asyncResult, out string[] Messages) {
            // Same layout as GetPriceCategorySummary: DataSet in slot 0, Messages in slot 1.
            object[] results = this.EndInvoke(asyncResult);
            Messages = ((string[])(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://torberia.com/TourManagerServices/CheckConnection", RequestNamespace="http://torberia.com/TourManagerServices", ResponseNamespace="http://torberia.com/TourManagerServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckConnection() {
            // Sends an empty argument array. A failure to reach Url surfaces as an exception from
            // Invoke, not as a false return.
            object[] results = this.Invoke("CheckConnection", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckConnection(System.AsyncCallback callback, object asyncState) {
            // Same empty argument array as the blocking CheckConnection.
            return this.BeginInvoke("CheckConnection", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndCheckConnection(System.IAsyncResult asyncResult) {
            // Rethrows any transport or SOAP failure. Only slot 0 exists to read.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://torberia.com/TourManagerServices")]
    public class Tour {
        /// <remarks/>
        public string EquipmentID;
        
        /// <remarks/>
        public string EquipmentDescr;
        
        /// <remarks/>
        public string EquipmentShortDescr;
        
        /// <remarks/>
        public string TourID;
        
        /// <remarks/>
        public string TourDescription;
        
        /// <remarks/>
        public string TourTime;
        
        /// <remarks/>
        public System.DateTime TourDate;
        
        /// <remarks/>
        public string Duration;
        
        /// <remarks/>
        public string Notes;
    }
}
