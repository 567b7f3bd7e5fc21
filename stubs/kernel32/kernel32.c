/*
 * Stand-in for kernel32.dll's GetComputerNameEx on Mono (Linux), where no kernel32 exists. A Mono
 * dllmap (ERSharedRulesProcessor.dll.config) points "kernel32.dll" at the library built from this
 * file. Mono marshals the CharSet.Auto StringBuilder as a UTF-8 char buffer, so the buffer and
 * its size are in bytes here. The name comes from gethostname and the resolver's canonical name.
 */
#include <errno.h>
#include <netdb.h>
#include <string.h>
#include <unistd.h>

/* The COMPUTER_NAME_FORMAT values: 2 and 6 ask for the DNS domain, 3 and 7 for the fully
   qualified name, the others for the host name alone. */
int GetComputerNameEx(int iNameType, char *pBuffer, unsigned int *pSize)
{
	char strName[1024] = "";
	struct addrinfo hints, *pInfo = NULL;
	char *pDot;
	size_t iLength;

	if (gethostname(strName, sizeof(strName) - 1) != 0)
		return 0;
	memset(&hints, 0, sizeof(hints));
	hints.ai_flags = AI_CANONNAME;
	if (getaddrinfo(strName, NULL, &hints, &pInfo) == 0)
	{
		if (pInfo->ai_canonname != NULL)
			strncpy(strName, pInfo->ai_canonname, sizeof(strName) - 1);
		freeaddrinfo(pInfo);
	}

	pDot = strchr(strName, '.');
	if (iNameType == 2 || iNameType == 6)
		memmove(strName, pDot != NULL ? pDot + 1 : "", pDot != NULL ? strlen(pDot) : 1);
	else if (iNameType != 3 && iNameType != 7 && pDot != NULL)
		*pDot = '\0';

	/* As on Windows: too small a buffer fails and gives the size needed, terminator included;
	   success gives the length without the terminator. */
	iLength = strlen(strName);
	if (pBuffer == NULL || *pSize <= iLength)
	{
		*pSize = (unsigned int)iLength + 1;
		errno = ERANGE;
		return 0;
	}
	memcpy(pBuffer, strName, iLength + 1);
	*pSize = (unsigned int)iLength;
	return 1;
}
